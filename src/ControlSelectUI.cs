/*
 * Lets the player pick tilt (gravity) or manual steering and confirm it. findTransform wires the
 * two choice buttons, their flags and the OK button by child name. Start shows the flag for the
 * stored CFileData.bGravity, and each choice click flips both flags and bGravity at once. OK hides
 * this screen, builds the gaming UI once, marks the choice complete, saves it and sets the race to
 * raceBefore. If the base tutorial is not complete, OK also opens it 4.1 seconds later.
 */
using UnityEngine;

/// <summary>
/// 控制选择界面
/// 用于首次游戏选择控制方式  重力感应或者手动控制，选择之后不可更改
/// </summary>
public class ControlSelectUI : UI_Logic {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points at this object, so
    /// destroying an older screen does not wipe a newer one.
    /// </summary>
    public static ControlSelectUI instance;
    /// <summary>
    /// Stays null until the first OK, which builds the gaming UI and caches it here, so the gaming
    /// UI is built at most once per screen.
    /// </summary>
    GameObject oGamingUI = null;

    ClickButton clickbtnGravity;
    ClickButton clickbtnManual;
    ClickButton clickbtnOK;
    GameObject oGravityFlag;
    GameObject oManualFlag;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        GamingScenceUIMgr.instance.ActiveTutorialUI();
        GamingScenceUIMgr.instance.InactiveTutorialUI();
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    // Use this for initialization
	void Start () {
        Init();
        // Both flags are assigned only in findTransform, so they must be found before this runs.
        // The stored choice hides the other flag: for example, bGravity true hides manualFlag.
        if(CFileData.bGravity)
        {
            oManualFlag.active = false;
        }
        else
        {
            oGravityFlag.active = false;
        }
	}

    public override void findTransform()
    {
        string str_gravity = "gravityIcon";
        string str_manual = "manualIcon";
        string str_gravity_flag = "gravityFlag";
        string str_manual_flag = "manualFlag";
        string str_ok = "ok";

        // GetComponentInChildren checks this object first, so trans is its own Transform. The loop
        // therefore walks direct children only, and names must match exactly.
        Transform trans = transform.GetComponentInChildren<Transform>();
        foreach (Transform tranform in trans) {
            if (str_gravity.Equals(tranform.name)) {//通用选择按钮
                clickbtnGravity = tranform.gameObject.AddComponent<ClickButton>();
                clickbtnGravity.m_iSign = (int)EuClickBtnSign.choice_btn_gravity;
                commonClickBtnDelegateSet(clickbtnGravity); 
            }else if(str_manual.Equals(tranform.name)){
                clickbtnManual = tranform.gameObject.AddComponent<ClickButton>();
                clickbtnManual.m_iSign = (int)EuClickBtnSign.choice_btn_manual;
                commonClickBtnDelegateSet(clickbtnManual);
            }
            else if (str_gravity_flag.Equals(tranform.name))
            {
                oGravityFlag = tranform.gameObject;
            }
            else if (str_manual_flag.Equals(tranform.name))
            {
                oManualFlag = tranform.gameObject;
            }
            else if (str_ok.Equals(tranform.name))
            {
                clickbtnOK = tranform.gameObject.AddComponent<ClickButton>();
                clickbtnOK.m_iSign = (int)EuClickBtnSign.btn_yes;
                commonClickBtnDelegateSet(clickbtnOK);
            }
        }
    }

    //按钮点击函数
    public override bool commonTouchButton(BaseButton baseObj)
    {
        return true;
    }

    public override void commonClickButton(BaseButton baseObj)
    {
        switch (baseObj.m_iSign)
        {
            // A choice changes only the flags and CFileData.bGravity; SaveControlSelect is called
            // only on OK.
            case (int)EuClickBtnSign.choice_btn_gravity:
                oGravityFlag.active = true;
                oManualFlag.active = false;
                CFileData.bGravity = true;
                break;
            case (int)EuClickBtnSign.choice_btn_manual:
                oGravityFlag.active = false;
                oManualFlag.active = true;
                CFileData.bGravity = false;
                break;
            case (int)EuClickBtnSign.btn_yes:
                this.gameObject.SetActiveRecursively(false);
                if (oGamingUI == null)
                {
                    CTPCamera.m_oInstance.IninGamingUI();
                    oGamingUI = UiPlayerGaming.instance.gameObject;
                }
                UiPlayerGaming.bRefreshControl = true;
                CTPCamera.m_oInstance.bCompleteControlSelect = true;
                CFileData.SaveControlSelect();
                GameLogic.m_euRaceState = EuRaceState.raceBefore;
                // Invoke finds EnableTutorial by its name string, so renaming the method stops the
                // tutorial without a compile error.
                if (!CFileData.bCompleteBaseOperationOfTutorial)
                {
                    Invoke("EnableTutorial", 4.1f);
                }
                break;
        }
    }
    public override void commonDragButton(BaseButton baseObj)
    {
    }

    public override void commonLeaveButton(BaseButton baseObj)
    {
    }

    /// <summary>
    /// 使能教程ui
    /// </summary>
    private void EnableTutorial()
    {
        // Reached only through the delayed Invoke after OK.
        CTutorialBaseOperation.instance.euActiveUI = EuCurActiveUI.enum_cur_active_ui_push;
        CTutorialBaseOperation.instance.ActiveCurUI();
    }
}
