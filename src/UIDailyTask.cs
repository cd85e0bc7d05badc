/*
 * Shows five daily tasks as rows instantiated from a prefab, fills each row's description, reward
 * and clamped progress text from CDailyTask and CFileData, and drives each row by its claim state
 * in CFileData.arrResultClaimTask. State 0 jumps to the screen where the task is played, 1 opens
 * the reward dialog with this instance as callback, and 2 shows the complete marker. Each frame,
 * Update halts while that dialog waits, handles back, and applies a refresh requested through the
 * static bRefresh. It then turns vertical drags into a timed glide of the row container and scroll
 * bar before checking for claim-button releases. Leaving the screen goes through the string
 * ShiftUI, which locks input and calls the named method half a second later.
 */
using System;
using UnityEngine;

public class UIDailyTask : UI_Logic,IRewardCallBack
{
	/// <summary>
	/// Number of task rows; every per-row array and loop uses it, and the CDailyTask and CFileData
	/// arrays are indexed up to it.
	/// </summary>
	private const int TASK_COUNT = 5;
	private const float item_range_top = 0f;
	/// <summary>
	/// Upper clamp for the row container's local y during a glide; the lower clamp is the literal 0
	/// in ShowSlideEffect.
	/// </summary>
	private const float item_range_down = 0.4f;
	/// <summary>
	/// SLIDE_MIN_DOWN and SLIDE_MAX_TOP bound the scroll bar's local y, which starts at the top
	/// value.
	/// </summary>
	private const float SLIDE_MIN_DOWN = 0.28f;
	private const float SLIDE_MAX_TOP = 0.66f;
	/// <summary>
	/// CAMERA_Y and CAMERA_W remap pointer y before claim buttons are hit-tested, as a bottom
	/// offset and a height in fractions of the screen.
	/// </summary>
	private const float CAMERA_Y = 0.175f;
	private const float CAMERA_W = 0.6f;
	/// <summary>
	/// Seconds a glide lasts after a drag starts or is rearmed.
	/// </summary>
	private const float SLIDE_TIME_FACTOR = 1f;

	private string strTaskItem = "UI/DailyTaskItemUI";
	private string strCancel = "cancel";
	
	private CAudio m_oAudio;
	
	public Texture textureEnableClaim;
	public Texture textureDisableClaim;
	public Texture textureCompleteClaim;
	
	public GameObject opParent;
	
	public GameObject[] arrSlide;
	public GameObject objSlideLine;
	private Vector3 vt3SlideLinePos = Vector3.zero;
	
	public GameObject taskItemParent;
	private Vector3 vt3ItemParentPos = Vector3.zero;
	
	private GameObject[] arrItem = null;
	/// <summary>
	/// Claim buttons, complete markers and progress texts, found by child name in Start, one slot
	/// per row.
	/// </summary>
	private GameObject[] arrClickbtnTaskItem = new GameObject[TASK_COUNT];
	private GameObject[] arrComplete = new GameObject[TASK_COUNT];
	private GameObject[] arrObjProgress = new GameObject[TASK_COUNT];
	
	/// <summary>
	/// Drag start and latest y in screen pixels; beginY is reset when the drag reverses.
	/// </summary>
	private float beginY = 0f;
	private float endY = 0f;
	/// <summary>
	/// Tracks whether the scroll bar parts are shown, so DisableSlide runs only when that changes.
	/// </summary>
	private bool bShowSlide = true;
	
	private ClickButton clickbtnCancel = null;
	
	/// <summary>
	/// fSlideTime counts down in ShowSlideEffect; fSlideSpeed is in screen heights per second.
	/// </summary>
	private float fBeginTime = 0f;
	private float fEndTime = 0f;
	private float fSlideTime = 0f;
	private float fSlideSpeed = 0f;
	
	public GameObject ORectRange = null;
	/// <summary>
	/// Screen rect of ORectRange; drags count only inside it.
	/// </summary>
	private Rect rectRange;
	
	/// <summary>
	/// Set from outside to ask Update to check task state and redraw on the next frame; Update
	/// clears it afterwards.
	/// </summary>
	public static bool bRefresh = false;

	// Use this for initialization
	void Awake ()
	{
		
	}
	
	void Start () 
	{
		m_oAudio = CUIScenceAudio.instance;
		
		// Measured once here; IsInArea(Vector2) compares raw pointer positions against it.
		rectRange = ORectRange.guiTexture.GetScreenRect();
		
		//start init arritem
		arrItem = new GameObject[TASK_COUNT];
		
		UnityEngine.Object objItem = Resources.Load(strTaskItem,typeof(GameObject));
		
		// Rows are spaced 0.29 apart downward from this value: row 0 sits at 0.405 and row 4 at
		// 0.405 - 4*0.29 = -0.755.
		float fStart = 0.405f;
		
		for(int i = 0; i < TASK_COUNT;i++)
		{
			this.arrItem[i] = Instantiate(objItem) as GameObject;
			
			this.arrItem[i].transform.localPosition = new Vector3(0f,fStart - i*0.29f,0f);
			this.arrItem[i].transform.parent = this.taskItemParent.transform;
			
			string strTaskDes = "textTaskDes";
			string strClickbtnClaim = "claim";
			string strTaskReward = "textCoinValue";
			string strTextProgress = "textTaskProgress";
			string strComplete = "complete";
			
			// GetComponentInChildren returns the row's own Transform first, so the loop walks the
			// row's direct children and matches them by name.
			Transform arrItemTransform = this.arrItem[i].transform.GetComponentInChildren<Transform>();
			foreach(Transform itemTransform in arrItemTransform)
			{
				if(strTaskDes.Equals(itemTransform.name))
				{
					itemTransform.guiText.text = CDailyTask.arrTaskDesc[i];
				}
				else if(strClickbtnClaim.Equals(itemTransform.name))
				{
					this.arrClickbtnTaskItem[i] = itemTransform.gameObject;
				}
				else if(strTaskReward.Equals(itemTransform.name))
				{
					itemTransform.guiText.text = "x " + CDailyTask.arrTaskReward[i];
				}
				else if(strTextProgress.Equals(itemTransform.name))
				{
					// Progress is clamped so overshooting shows as full; for example, a stored 7
					// with a target of 5 displays "5 / 5".
					int valueOfTask = CFileData.GetValueOfTaskType(CDailyTask.arrTaskType[i]);
					//修正显示
					if(valueOfTask > CDailyTask.arrTaskParams[i])
					{
						valueOfTask = CDailyTask.arrTaskParams[i];
					}
					itemTransform.guiText.text = valueOfTask + " / " + CDailyTask.arrTaskParams[i];
					this.arrObjProgress[i] = itemTransform.gameObject;
				}
				else if(strComplete.Equals(itemTransform.name))
				{
					// The marker stays visible only for claimed tasks (state 2); RefreshData
					// applies the same rule later.
					if(CFileData.arrResultClaimTask[i] != 2)
					{
						itemTransform.gameObject.active = false;
					}
					this.arrComplete[i] = itemTransform.gameObject;
				}
			}
		}
		
		Init();
		
		this.vt3ItemParentPos = this.taskItemParent.transform.position;
		// The scroll bar begins at its top limit.
		this.vt3SlideLinePos = new Vector3(0.89f, SLIDE_MAX_TOP, 4f);
		
		// Applies button textures and markers for the saved claim states.
		this.RefreshData();
	}
	
	/// <summary>
	/// 禁用滚动条
	/// </summary>
	private void DisableSlide(bool bEnable)
	{
		// Only the first three arrSlide entries are toggled, so the array needs at least three;
		// despite the method's name, true shows them.
		for(int i=0;i < 3;i++)
		{
			this.arrSlide[i].active = bEnable;
		}
	}
	
	public override void findTransform()
	{
		// Looks only at direct children of opParent; the child named "cancel" gets a ClickButton
		// wired to this class's common handlers.
		foreach(Transform child in opParent.GetComponent<Transform>())
		{
       		if (strCancel.Equals(child.name))
        	{
				this.clickbtnCancel = child.gameObject.AddComponent<ClickButton>();
				this.clickbtnCancel.m_iSign = UI_Sign.DAILY_TASK_UI_CANCEL;
				commonClickBtnDelegateSet(this.clickbtnCancel);
			}
		}
    }

	// Update is called once per frame
	void Update () 
	{
		// While the reward dialog waits, all input here, including back and sliding, is ignored.
		if(RewardConfirmUI.bWaitClaimReward)
		{
			return;
		}
		
		if(this.InputAndroidEscape())
		{
			ShiftUI("OnDealCancel");	
			return;
		}
		
		if(bRefresh)
		{
			// The daily task state is checked before RefreshData reads arrResultClaimTask.
			CDailyTask.CheckDailyTaskState();
			RefreshData();
			bRefresh = false;
		}
		
		// Sliding runs before the claim test, in the same frame and on the same pointer.
		ManualSlide();
		ShowSlideEffect();
		
		OnClickBtnTaskItem();
	}
	
	/// <summary>
	/// 点击任务子菜单按钮
	/// </summary>
	private void OnClickBtnTaskItem()
	{
		//处理Android的输入和处理PC的鼠标输入
		//处理Android的输入
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount < 1)
			{
				return;
			}
			
			Touch touch = Input.touches[0];
			Vector3 vt3Pos = touch.position;
			
			// Only y is remapped: with Screen.height 1000 and a touch at y 475, (0.475 - 0.175) /
			// 0.6 * 1000 = 500.
			vt3Pos.y = (vt3Pos.y/Screen.height - CAMERA_Y)/CAMERA_W * Screen.height;
			
			for(int i=0;i < TASK_COUNT;i++)
			{
				if(IsInArea(this.arrClickbtnTaskItem[i].guiTexture.GetScreenRect(),vt3Pos))
				{
					// The first row whose button contains the point ends the search; only a touch
					// ending there counts as a click, and a beginning does nothing.
					if(touch.phase == TouchPhase.Began)
					{
					}
					else if(touch.phase == TouchPhase.Ended)
					{
						this.ClickBtnItemOfTask(i);
					}
					break;
				}
			}		
		}
		//处理PC鼠标输入
		else
		{
			Vector2 vt2Pos = Input.mousePosition;
			vt2Pos.y = (vt2Pos.y/Screen.height - CAMERA_Y)/CAMERA_W * Screen.height;
			for(int i=0;i < TASK_COUNT;i++)
			{
				if(IsInArea(this.arrClickbtnTaskItem[i].guiTexture.GetScreenRect(),vt2Pos))
				{
					// A click is the button's release over the row; pressing alone does nothing.
					if(Input.GetMouseButtonDown(0))
					{
					}
					else if(Input.GetMouseButtonUp(0))
					{
						this.ClickBtnItemOfTask(i);	
					}
					break;
				}
			}		
		}
	}
	
	/// <summary>
	/// 点击任务子菜单按钮
	/// </summary>
	/// <param name='indexItem'>
	/// 指定的任务
	/// </param>
	private void ClickBtnItemOfTask(int indexItem)
	{
		// Out-of-range indices are ignored.
		if(indexItem <0 || indexItem >=TASK_COUNT)
		{
			return;
		}
		
		//还不能领取
		if(CFileData.arrResultClaimTask[indexItem] == 0)
		{
			//满足派发条件，则排发任务
			this.ShiftUI(CDailyTask.arrTaskType[indexItem]);
		}
		//可以领取
		else if(CFileData.arrResultClaimTask[indexItem] == 1)
		{
			// This flag freezes Update and makes commonTouchButton refuse touches until it is
			// cleared.
			RewardConfirmUI.bWaitClaimReward = true;
			DynamicLoadUI.instance.ActiveRewardUI();
			if(DynamicLoadUI.instance.objRewardUI != null)
			{
				// This instance goes to the dialog together with the row index, so the reward can
				// be recorded against that row.
				DynamicLoadUI.instance.objRewardUI.GetComponent<RewardConfirmUI>().SetRewardContent("complete task",CDailyTask.arrTaskReward[indexItem],indexItem,this);
			}
		}
	}
	
	/// <summary>
	/// 保存领取任务的金币数据
	/// </summary>
	/// <param name='indexItem'>
	/// 已经完成的子任务
	/// </param>
	public void SaveRewardData(int indexItem)
	{
		// Passes the row's reward amount to CFileData.SetCoinCount and stores the claimed state,
		// then updates the row in place as RefreshData does for state 2; there is no range check,
		// so the index must be 0 to 4.
		CFileData.SetCoinCount(CDailyTask.arrTaskReward[indexItem]);
		
		//修改任务完成度的XML文件
		CFileData.SaveResultFinishClaimOfTask(indexItem);
		
		this.arrClickbtnTaskItem[indexItem].active = false;
		this.arrComplete[indexItem].active = true;
	}
	
	/// <summary>
	/// 跳转到相应的UI
	/// </summary>
	/// <param name='emTaskType'>
	/// 任务类型
	/// </param>
	private void ShiftUI(EmTaskType emTaskType)
	{
		switch(emTaskType)
		{
		// Equipment upgrade tasks open the horse upgrade screen, with this screen as its back
		// target.
		case EmTaskType.em_type_update_equip_times:
			//切换到升级马匹界面
			DynamicLoadUI.instance.InactiveDailyTaskUI();
			UpdateHorse.bShow = true;
			UpdateHorse.emBackUI = EuEnableUI.enum_ui_dailytask;
			DynamicLoadUI.instance.ActiveUpdateHorseUI();
			break;
		// Every other task type opens level selection, asking it to refresh and to return here.
		default:
			//其他任务都是需要跳转到 chooselevel界面
			//切换到chooseLevel界面（即任务选择界面）
			DynamicLoadUI.instance.InactiveDailyTaskUI();
			ChooseLevel.emBackUI = EuEnableUI.enum_ui_dailytask;
			ChooseLevel.bRefreshSmallLevel = true;
			DynamicLoadUI.instance.ActiveLevelUI();
			break;
		}
	}
	
	/// <summary>
	/// 刷新界面
	/// </summary>
	private void RefreshData()
	{
		for(int i=0;i < TASK_COUNT;i++)
		{
			// Values other than 0, 1 and 2 leave the button texture unchanged.
			switch(CFileData.arrResultClaimTask[i])
			{
			case 0:
				this.arrClickbtnTaskItem[i].guiTexture.texture = textureDisableClaim;
				this.arrComplete[i].active = false;
				break;
			case 1:
				this.arrClickbtnTaskItem[i].guiTexture.texture = textureEnableClaim;
				this.arrComplete[i].active = false;
				break;
			case 2:
				this.arrClickbtnTaskItem[i].active = false;
				this.arrComplete[i].active = true;
				break;
			}
			
			// This also covers values outside 0 to 2, so the marker shows only for claimed rows.
			if(CFileData.arrResultClaimTask[i] != 2)
			{
				this.arrComplete[i].active = false;
			}
		}
	}
	
	private void ManualSlide()
	{
		// Both branches track the same drag; one reads touch phases and the other reads mouse
		// button state.
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount < 1)
			{
				return;
			}
			
			// Drags outside the ORectRange area are ignored.
			if(!IsInArea(Input.touches[0].position))
			{
				return;
			}
			
			Touch touch = Input.touches[0];
			
			// A press records where and when the drag started and starts the glide countdown.
			if(touch.phase == TouchPhase.Began)
			{
				this.beginY = touch.position.y;
				this.fBeginTime = Time.time;
				this.fSlideTime = SLIDE_TIME_FACTOR;	
			}
			else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended)
			{
				// Rearms the glide only once it has run out, so a long drag keeps gliding.
				if(this.fSlideTime <0f)
				{
					this.fSlideTime = SLIDE_TIME_FACTOR;
				}
				
				Vector2 vt2TouchPos = touch.position;
				// A negative product means the pointer reversed: with beginY 100, endY 200 and the
				// pointer now at 180, (180-200)*(200-100) = -2000, so beginY becomes 180 and the
				// speed reflects only the new direction; fBeginTime is kept.
				if( (vt2TouchPos.y-this.endY)*(this.endY - this.beginY) < 0)
				{
					this.beginY = touch.position.y;
				}
				
				this.endY = touch.position.y;
				
				this.fEndTime = Time.time;
				
				// Speed is in screen heights per second: 200 pixels on a 1000-pixel screen over
				// 0.5 s gives 0.4.
				this.fSlideSpeed = (endY - beginY)/Screen.height/ (this.fEndTime-this.fBeginTime);
			}
		}
		else
		{
			if(!IsInArea(Input.mousePosition))
			{
				return;
			}
			if(Input.GetMouseButtonDown(0))
			{
				this.beginY = Input.mousePosition.y;
				this.fBeginTime = Time.time;
				this.fSlideTime = SLIDE_TIME_FACTOR;
			}
			else if(Input.GetMouseButton(0))
			{
				if(this.fSlideTime <0f)
				{
					this.fSlideTime = SLIDE_TIME_FACTOR;
				}
				
				Vector3 vt3MousePos = Input.mousePosition;
				if( (vt3MousePos.y-this.endY)*(this.endY - this.beginY) < 0)
				{
					this.beginY = Input.mousePosition.y;
				}
				
				this.endY = Input.mousePosition.y;
				
				this.fEndTime = Time.time;
				
				this.fSlideSpeed = (endY - beginY)/Screen.height/ (this.fEndTime-this.fBeginTime);
			}			
		}
	}
	
	private void ShowSlideEffect()
	{
		// The countdown is fed by ManualSlide; while it is positive, the content keeps moving at
		// the last measured speed.
		fSlideTime -= Time.deltaTime;
		if(fSlideTime > 0)
		{
			if(!bShowSlide)
			{
				DisableSlide(true);
				bShowSlide = true;
			}
			
			//控制内容显示面板中项的显示
			this.vt3ItemParentPos.y = this.taskItemParent.transform.localPosition.y + this.fSlideSpeed*2f*Time.deltaTime;
			
			#region 
			// Content moves by twice the speed per second: a speed of 0.4 with a 0.02 s frame adds
			// 0.016, and the result is clamped to 0 to item_range_down.
			if(this.vt3ItemParentPos.y <0)
			{
				this.vt3ItemParentPos.y = 0f;
			}
			else if(this.vt3ItemParentPos.y > item_range_down)
			{
				this.vt3ItemParentPos.y = item_range_down;
			}
			#endregion
			this.taskItemParent.transform.localPosition = this.vt3ItemParentPos;
			
			//控制右边的滚动条移动和缩放
			this.vt3SlideLinePos.y = this.objSlideLine.transform.localPosition.y + -this.fSlideSpeed*2f*Time.deltaTime;
			// The scroll bar moves the same amount in the opposite direction, clamped to
			// SLIDE_MIN_DOWN to SLIDE_MAX_TOP.
			if(this.vt3SlideLinePos.y > SLIDE_MAX_TOP)
			{
				this.vt3SlideLinePos.y = SLIDE_MAX_TOP;
			}
			else if(this.vt3SlideLinePos.y < SLIDE_MIN_DOWN)
			{
				this.vt3SlideLinePos.y = SLIDE_MIN_DOWN;
			}
			this.objSlideLine.transform.localPosition = this.vt3SlideLinePos;
		}
		else
		{
			// When the glide ends, the scroll bar parts are hidden once.
			if(bShowSlide)
			{
				bShowSlide = false;
				DisableSlide(false);
			}
		}
	}
	
	/// <summary>
	/// Comparisons are strict, so a point on the rect's edge counts as outside.
	/// </summary>
	private bool IsInArea(Vector2 vtPoint)
	{
		return vtPoint.x > rectRange.xMin && vtPoint.x < rectRange.xMax && vtPoint.y > rectRange.yMin && vtPoint.y < rectRange.yMax;
	}
	
	private bool IsInArea(Rect tmpRect,Vector2 ptTmp)
	{
		return ptTmp.x > tmpRect.xMin && ptTmp.x < tmpRect.xMax && ptTmp.y > tmpRect.yMin && ptTmp.y < tmpRect.yMax;
	}
	
	//重写点击按钮的触摸点和离开点
	public override bool commonTouchButton(BaseButton baseObj)
	{
		// Button touches are refused during a screen transition or while the reward dialog waits.
		if(ShiftUiWithBackground.g_bLockUI || RewardConfirmUI.bWaitClaimReward)
		{
			return false;
		}
		return true;
	}
	
	public override void commonDragButton(BaseButton baseObj)
	{
		//重写此函数的目的使简化处理拖动
	}
	
	//点击按钮
	public override void commonClickButton(BaseButton baseObj)
	{
		// Every click plays the button sound; only the cancel sign has an action.
		m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
		switch(baseObj.m_iSign)
		{
		case UI_Sign.DAILY_TASK_UI_CANCEL:
			ShiftUI("OnDealCancel");	
			break;
		}
	}
	
	/// <summary>
	/// 处理取消按钮
	/// </summary>
	private void OnDealCancel()
	{
		// Called by name through Invoke; returns to the main screen and asks it to refresh.
		DynamicLoadUI.instance.InactiveDailyTaskUI();
		DynamicLoadUI.instance.ActiveMainUI();
		UiMain.bRefreshData = true;
	}
	
	//按钮离开的处理
	public override void commonLeaveButton(BaseButton baseObj)
	{
	}
	
	/// <summary>
	/// Shifts the U.
	/// </summary>
	/// <param name='strFunctionName'>
	/// String function name.
	/// </param>
	private void ShiftUI(string strFunctionName)
	{
		// Only one shift runs at a time: the flag is cleared and the input lock set before the
		// delayed call, and the string must name a method of this class for Invoke to find it.
		if(ShiftUiWithBackground.g_bEnableShift)
		{
			ShiftUiWithBackground.fStartTime = Time.time;
			ShiftUiWithBackground.g_bLockUI = true;
			DynamicLoadUI.instance.ActiveBlackgroundUI();
			Invoke(strFunctionName,0.5f);
			ShiftUiWithBackground.g_bEnableShift = false;
		}
	}
}
