/*
 * Drives a two-button prompt. Start calls Init, which finds the children named go and cancel and
 * attaches click handlers tagged with signs 240 and 241. Cancel or the Android back key hides the
 * panel, and go calls Platform.rating first. Both paths clear ChooseLevel.bShowRateUI.
 */
using UnityEngine;

public class RateUI : UI_Logic {	
	
	public static RateUI instance;

	
	ClickButton clickbtnCancel;				
	ClickButton clickbtnGo;				
	
	void Awake()
	{
		  instance = this;			
	}
	
	
	void OnDestroy(){
		if( instance == this )
		{
			instance = null ; 
		}		
	}

	void Start(){
		Init();						
	}

	public override void findTransform(){
		
		Transform[] childs = GetComponentsInChildren<Transform>();
		
		for(int i = 0, length = childs.Length; i < length; i++){					
			if(childs[i].name.Equals("go")){
				clickbtnGo = childs[i].gameObject.AddComponent<ClickButton>();
				// The sign is the only thing commonClickButton switches on, so it must match the
				// case values 240 and 241 below.
				clickbtnGo.m_iSign = UI_Sign.RATE_UI_GO ; 
				commonClickBtnDelegateSet(clickbtnGo) ; 	
			}else if(childs[i].name.Equals("cancel"))
			{
				clickbtnCancel = childs[i].gameObject.AddComponent<ClickButton>();
				clickbtnCancel.m_iSign = UI_Sign.RATE_UI_CANCEL ;  
				commonClickBtnDelegateSet(clickbtnCancel) ; 
			}			
		}				
	}

	public override bool commonTouchButton(BaseButton baseObj)
	{
		return true;  									
	}

	void Update()
	{		
		// Treats the back key exactly like the cancel button.
		if(InputAndroidEscape()){
			OnCancel();
		}
	}

	void OnCancel()
	{
		gameObject.SetActiveRecursively( false ) ; 
		ChooseLevel.bShowRateUI = false ; 
	}

	public override void commonClickButton(BaseButton baseObj)
	{
		switch(baseObj.m_iSign)
		{ 
			case UI_Sign.RATE_UI_CANCEL:
				OnCancel() ; 
			break ; 
			
			case UI_Sign.RATE_UI_GO:					
				ChooseLevel.bShowRateUI = false ; 			
				Platform.rating() ; 
				gameObject.SetActiveRecursively( false ) ;					
			break ; 		
		}  
	}

	
	public override void commonLeaveButton(BaseButton baseObj)
	{
		
	}
	
	public override void commonDragButton(BaseButton baseObj)
	{
		
	}

}
