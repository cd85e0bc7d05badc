/*
 * Confirmation dialog for a reward. A caller fills in the title, amount, task index and save
 * callback through SetRewardContent. Pressing OK hands the task index to that callback, clears
 * bWaitClaimReward and closes the dialog 0.2 s later, while escape closes it without saving.
 * Closing goes through DynamicLoadUI if it exists, otherwise GamingScenceUIMgr.
 */
using UnityEngine;

public class RewardConfirmUI : UI_Logic {
	private CAudio m_oAudio;
	
	public GUIText textTitle;
	public GUIText textReward;
	
	private ClickButton clickbtnOK;
	
	private IRewardCallBack rewardCallBack;		//接口：保存数据
	/// <summary>
	/// Static, so the latest SetRewardContent call from any instance decides which task is saved.
	/// </summary>
	private static int taskItem;				//任务选项
	/// <summary>
	/// This class only ever clears the flag, on OK and on escape.
	/// </summary>
	public static bool bWaitClaimReward = false;
	
	void Start () {
		Init();
		
		// Audio comes from the menu scene's source if present, else from the game scene's; with
		// neither, m_oAudio stays null.
		if(m_oAudio == null){
			if(CUIScenceAudio.instance!=null){
				m_oAudio = CUIScenceAudio.instance;
			}else if(CGameScenceAudio.m_oInstance!=null){
				m_oAudio = CGameScenceAudio.m_oInstance;
			}
		}
		
	}
	
	void Update () {
		if(InputAndroidEscape()){
			OnCancel();
		}
	}
	
	void OnCancel(){
		DisableGameobject();
		ResetClaimFlag();
	}
	
	void ResetClaimFlag(){
		bWaitClaimReward = false;
	}
	
	//设置显示的文字，奖励金额，任务序号，调用哪个接口保存数据
	public void SetRewardContent(string strTitle, int reward, int taskIndex, IRewardCallBack iRewardCallBack){
		textTitle.text = strTitle;
		textReward.text = reward.ToString();
		rewardCallBack = iRewardCallBack;
		taskItem = taskIndex;
	}
	
	public override void findTransform ()
	{
		// GetComponentsInChildren includes this object and all descendants, so an "OK" at any
		// depth becomes the button.
		Transform[] arrTransform = transform.GetComponentsInChildren<Transform>();
		
		for(int i=0;i<arrTransform.Length;i++){
			if(arrTransform[i].name.Equals("OK")){
				clickbtnOK = arrTransform[i].gameObject.AddComponent<ClickButton>();
				clickbtnOK.m_iSign = (int)SIGN_UI.SIGN_REWARD_CONFIRM_OK;
				commonClickBtnDelegateSet( clickbtnOK );
			}else if(arrTransform[i].name.Equals("textOK")){
				
			}
		}
	}
	
	//	1.判断是否触碰到UI
	//	-1：不处理
	//	true：处理
	//	false：不处理
	public override bool commonTouchButton( BaseButton baseObj )
	{
		return true;
	}
	//	2.处理点击逻辑，点击到UI后才执行的按键
	//	-1：不处理
	//	非-1：传入 数字作为Btn的标识符
	public override void commonClickButton( BaseButton baseObj)
	{
		int iSign = baseObj.m_iSign;
		switch( iSign )
		{
		case (int)SIGN_UI.SIGN_REWARD_CONFIRM_OK:							//领取奖励
			m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
			rewardCallBack.SaveRewardData(taskItem);						//保存数据
			ResetClaimFlag();												//保障可以短时间内重复唤起此界面
			// Saving and the flag reset happen at once; only the hiding waits 0.2 s, through
			// Invoke of DisableGameobject by name.
			Invoke("DisableGameobject", 0.2f);
			break;
		default:
			break;
		}
	}
	//	3.处理拖拽事件，拖拽时候的事件
	public override void commonDragButton( BaseButton baseObj )
	{
		int iSign = baseObj.m_iSign;
		switch( iSign )
		{
		default:
			break;
		}
	}
	//	4.处理释放事件
	public override void commonLeaveButton( BaseButton baseObj )
	{
		int iSign = baseObj.m_iSign;
		switch( iSign )
		{
		default:
			break;
		}
	}
	
	//奖励发完后，关闭ui
	void DisableGameobject(){
		if(DynamicLoadUI.instance!=null){
			DynamicLoadUI.instance.InactiveRewardUI();
		}else if(GamingScenceUIMgr.instance!=null){
			GamingScenceUIMgr.instance.InactiveRewardUI();
		}
	}
}
