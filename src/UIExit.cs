/*
 * Runs the quit dialog: more games opens the platform list, yes quits the application, and no
 * closes the dialog. Awake records the starting world positions of buttonParent and textRemark.
 * ResetUI restores those positions, while onPlatfomFullScreenSmallClosed moves both objects to a
 * fixed layout. Start picks the layout by whether the small full-screen advert will show, and
 * SetExitUI picks it by network connection. The Android back key first hides a showing advert, so
 * only a second press closes the dialog.
 */
using UnityEngine;

public class UIExit :UI_Logic{
    public static UIExit instance;
    private GameObject oTextRemark;
    private GameObject objButtonParent;
    ClickButton clickbtnMoreGames = null;
    ClickButton clickbtnYes = null;
    ClickButton clickbtnNo = null;
    /* 伸展后的位置 */
    Vector3 vtButtonParentPos;
    /* 伸展的位置  */
    Vector3 vtTextRemarkPos;
    /// <summary>
    /// Awake runs before Start, so the recorded positions are the layout before either layout
    /// method moves anything. FindChild returns null for a missing child, and .gameObject then
    /// throws.
    /// </summary>
    void Awake()
    {
        instance = this;
        objButtonParent = transform.FindChild("buttonParent").gameObject;
        vtButtonParentPos = objButtonParent.transform.position;
        oTextRemark = transform.FindChild("textRemark").gameObject;
        vtTextRemarkPos = oTextRemark.transform.position;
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
        // ResetUI keeps the recorded positions when the advert is expected. Both layout methods
        // call ResetRect on buttons that only findTransform assigns.
        if (Platform.willShowFullScreenSamll())
        {
            ResetUI();
        }
        else {
            onPlatfomFullScreenSmallClosed();
        }
	}

    void Update()
    {
        if (InputAndroidEscape())
        {
            if (Platform.isFullScreenSmallShowing())
            {
                Platform.hideFullScreenSmall();
            }
            else
            {
                DisableMyself();
            }
        }
    }

    public void SetExitUI()
    {
        // Here the network connection, not the advert check that Start uses, decides the layout.
        if (Platform.IsConnectNetwork())
        {
            ResetUI();
        }
        else {
            onPlatfomFullScreenSmallClosed();
        }
    }

    public void ResetUI()
    {
        objButtonParent.transform.position = vtButtonParentPos;
        oTextRemark.transform.position = vtTextRemarkPos;
        // Every layout change is followed by ResetRect on all three buttons, and a new layout
        // method should do the same.
        clickbtnMoreGames.ResetRect();
        clickbtnNo.ResetRect();
        clickbtnYes.ResetRect();
    }

    public void onPlatfomFullScreenSmallClosed()
    {
        // Fixed layout used by Start when no advert will show and by SetExitUI when offline: the
        // button parent goes to the world origin and the remark text goes to (0.5, 0.6, 3).
        objButtonParent.transform.position = new Vector3(0, 0, 0);
        oTextRemark.transform.position = new Vector3(0.5f, 0.6f, 3);
        clickbtnMoreGames.ResetRect();
        clickbtnNo.ResetRect();
        clickbtnYes.ResetRect();
    }

    public override void findTransform()
    {
        string str_moregames = "moregames";
        string str_yes = "yes";
        string str_no = "no";

        // GetComponentsInChildren includes buttonParent itself and descendants at any depth. If
        // two children share a name, each gets a ClickButton and the field keeps the last one.
        Transform[] trans = objButtonParent.GetComponentsInChildren<Transform>();
        int iLength = trans.Length;
        for (int i = 0; i < iLength; i++) {
            if (str_moregames.Equals(trans[i].name))
            {
                clickbtnMoreGames = trans[i].gameObject.AddComponent<ClickButton>();
                clickbtnMoreGames.m_iSign = (int)EuClickBtnSign.btn_moregames;
                commonClickBtnDelegateSet(clickbtnMoreGames);
            }
            else if (str_yes.Equals(trans[i].name))
            {
                clickbtnYes = trans[i].gameObject.AddComponent<ClickButton>();
                clickbtnYes.m_iSign = (int)EuClickBtnSign.btn_yes;
                commonClickBtnDelegateSet(clickbtnYes);
            }
            else if (str_no.Equals(trans[i].name))
            {
                clickbtnNo = trans[i].gameObject.AddComponent<ClickButton>();
                clickbtnNo.m_iSign = (int)EuClickBtnSign.btn_no;
                commonClickBtnDelegateSet(clickbtnNo);
            }
        }
    }

    public override bool commonTouchButton(BaseButton baseObj)
    {
        // Every case is empty, and true is returned for all buttons.
        switch (baseObj.m_iSign)
        {
            case (int)EuClickBtnSign.btn_moregames:
                break;
            case (int)EuClickBtnSign.btn_no:
                break;
            case (int)EuClickBtnSign.btn_yes:
                break;
        }

        return true;
    }

    void DisableMyself()
    {
        // The first page's child-UI flag is cleared before DynamicLoadUI deactivates the exit UI.
        UIFirstPage.instance.bDisplayChildUI = false;
        DynamicLoadUI.instance.InactiveExitUI();
    }

    public override void commonClickButton(BaseButton baseObj)
    {
        switch (baseObj.m_iSign)
        {
            case (int)EuClickBtnSign.btn_moregames:
                Platform.showMoreGames();
                break;
            case (int)EuClickBtnSign.btn_no:
                // No hides a showing advert before closing, so the advert is not left on screen.
                if (Platform.isFullScreenSmallShowing())
                {
                    Platform.hideFullScreenSmall();
                }
                DisableMyself();
                break;
            case (int)EuClickBtnSign.btn_yes:
                // Application.Quit has no effect in the Unity editor.
                Application.Quit();
                break;
        }
    }

    public override void commonLeaveButton(BaseButton baseObj)
    {
        switch (baseObj.m_iSign)
        {
            case (int)EuClickBtnSign.btn_moregames:
                break;
            case (int)EuClickBtnSign.btn_no:
                break;
            // Leaving yes also calls Application.Quit, so quitting runs from both the click
            // handler and the leave handler.
            case (int)EuClickBtnSign.btn_yes:
                //退出
                Application.Quit();
                break;
        }
    }

    public override void commonDragButton(BaseButton baseObj)
    {

    }
}
