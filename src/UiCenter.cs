/*
 * Runs the settings panel. Each direct child button under a parent object gets a ClickButton
 * tagged with a sign constant, and the base class's touch, click, drag and leave callbacks switch
 * on that sign. Steering mode and the sensitivity bar react when pressed. The toggles, credits,
 * random name and closing react on release. All settings live in static CFileData fields: InitData
 * reads them into the widgets, and closing writes the sensitivity back as a fraction of the
 * background width. The static bRefresh flag, set on close, makes a later Update re-read
 * CFileData, while bDisplayChildUI pauses input for as long as the credits panel is open.
 */
using UnityEngine;

public class UiCenter : UI_Logic
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points at this object, so
    /// destroying an older instance does not wipe out a newer one.
    /// </summary>
    public static UiCenter instance;

    /// <summary>
    /// A sign identifies which child a ClickButton sits on, and every callback switches on m_iSign
    /// against these values, so they must stay distinct.
    /// </summary>
    private const int signBtnCancel = UI_Sign.CENTER_UI_CANCEL;
    private const int signBtnGravity = UI_Sign.CENTER_UI_GRAVITY;
    private const int signBtnManual = UI_Sign.CENTER_UI_MANUAL;
    private const int signBtnMusic = UI_Sign.CENTER_UI_MUSIC;
    private const int signBtnSound = UI_Sign.CENTER_UI_SOUND;
    private const int signBtnSensitive = UI_Sign.CENTER_UI_SENSITIVE;
    private const int signBtnCredit = UI_Sign.CENTER_UI_CREDIT;
    private const int signBtnNotify = UI_Sign.CENTER_UI_NOTIFY;
    private const int signBtnRandomUsername = UI_Sign.CENTER_UI_USERNAME;

    // ================================================================================================================
    //Sound
    private CAudio m_oAudio;

    // ================================================================================================================
    //control
    public GUIText textUserName;
    public GameObject objCurOpUiParnet;
    public Texture textureGravitySelect;
    public Texture textureGravityNoSelect;
    public Texture textureManualSelect;
    public Texture textureManualNoSelect;
    public GameObject objSensitiveBar;//灵敏度条
    public GameObject objSensitiveBackground;//灵敏度条背景图
    private float fBackgroundWidth;//整个灵敏度条的长度
    private float fBackgroundLeft;//整个灵敏度条背景图左边界的屏幕坐标
    /// <summary>
    /// Working copy of the bar's pixelInset. Only its width changes, and it takes effect only when
    /// written back to the GUITexture. Its pixel width divided by fBackgroundWidth is the saved
    /// sensitivity.
    /// </summary>
    private Rect rectSensitiveBar;
    public GameObject objSoundFlag;
    public GameObject objMusicFlag;
    public GameObject objNotifyFlag;
    //控制灵敏度滚动条
    public GameObject objSensitive;
    /// <summary>
    /// Knob position. Its x is a fraction of the screen width, while y and z keep the values read
    /// in Start.
    /// </summary>
    private Vector3 vtSensitivePos;
    // ================================================================================================================
    //BUTTON
    private ClickButton clickbtnCancel;
    private ClickButton clickbtnGravity;
    private ClickButton clickbtnManual;
    private ClickButton clickbtnSound;
    private ClickButton clickbtnMusic;
    private ClickButton clickbtnSensitive;
    private ClickButton clickbtnCredit;
    private ClickButton clickbtnNotify;
    private ClickButton clickbtnUsername;
    // ================================================================================================================
    static private bool bRefresh = false;

    void Awake()
    {
        instance = this;
        DynamicLoadUI.instance.ActiveCreditsUI();
        DynamicLoadUI.instance.InactiveCreditsUI();
    }
    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
    // Use this for initialization
    void Start()
    {
        m_oAudio = CUIScenceAudio.instance;
        vtSensitivePos = objSensitive.transform.position;
        rectSensitiveBar = objSensitiveBar.guiTexture.pixelInset;
        // The background's screen width and left edge are cached only here, and both InitData and
        // ChangeSencitive convert between pixels and fractions with them, so the background must
        // not move or resize while the panel is in use.
        fBackgroundWidth = objSensitiveBackground.guiTexture.GetScreenRect().width;
        fBackgroundLeft = objSensitiveBackground.guiTexture.GetScreenRect().x;

        Init();
        // SetControl, called from InitData, uses clickbtnGravity and clickbtnManual, which are
        // assigned only in findTransform, so the gravity and manual children must already have
        // been found when InitData runs.
        InitData();
        textUserName.text = CFileData.strUsername;
    }

    /// <summary>
    /// Shows the steering mode by giving one button its selected texture and the other its
    /// unselected one. The textures are the only on-screen sign of the mode.
    /// </summary>
    void SetControl()
    {
        if (CFileData.bGravity)
        {
            clickbtnGravity.gameObject.guiTexture.texture = textureGravitySelect;
            clickbtnManual.gameObject.guiTexture.texture = textureManualNoSelect;
        }
        else
        {
            clickbtnGravity.gameObject.guiTexture.texture = textureGravityNoSelect;
            clickbtnManual.gameObject.guiTexture.texture = textureManualSelect;
        }
    }

    void InitData()
    {
        SetControl();
        objSoundFlag.active = CFileData.bSound;
        objMusicFlag.active = CFileData.bMusic;
        objNotifyFlag.active = CFileData.bNotify;
        // Example: sens_width 0.5, background width 400 px, left edge 100 px and screen width 800
        // px give a bar 200 px wide and a knob at (200 + 100) / 800 = 0.375.
        rectSensitiveBar.width = CFileData.sens_width * fBackgroundWidth;
        objSensitiveBar.guiTexture.pixelInset = rectSensitiveBar;
        vtSensitivePos.x = (rectSensitiveBar.width + fBackgroundLeft) / Screen.width;
        // When the bar comes within 10 px of the full background width, the knob moves left by
        // 0.01 of the screen width, the same offset ChangeSencitive applies.
        if (fBackgroundWidth - rectSensitiveBar.width < 10)
            vtSensitivePos.x -= 0.01f;
        objSensitive.transform.position = vtSensitivePos;
    }

    void Update()
    {
        // While a child UI such as the credits is shown, neither the refresh nor the back key is
        // handled.
        if (bDisplayChildUI)
            return;
        if (bRefresh)
        {
            InitData();
            bRefresh = false;
        }
        if (InputAndroidEscape())
        {
            OnDealCancel();//返回键看成点击“取消”按钮
            return;
        }
    }

    public override void findTransform()
    {
        // GetComponentInChildren returns the parent's own Transform, and enumerating a Transform
        // visits its direct children. So only direct children are matched, by exact name, and any
        // others get no button.
        foreach (Transform trans in objCurOpUiParnet.GetComponentInChildren<Transform>())
        {
            if ("cancel".Equals(trans.gameObject.name))
            {
                clickbtnCancel = trans.gameObject.AddComponent<ClickButton>();
                clickbtnCancel.m_iSign = signBtnCancel;
                CommonClickSet(clickbtnCancel);
            }
            else if ("sound".Equals(trans.gameObject.name))
            {
                clickbtnSound = trans.gameObject.AddComponent<ClickButton>();
                clickbtnSound.m_iSign = signBtnSound;
                CommonClickSet(clickbtnSound);
            }
            else if ("music".Equals(trans.gameObject.name))
            {
                clickbtnMusic = trans.gameObject.AddComponent<ClickButton>();
                clickbtnMusic.m_iSign = signBtnMusic;
                CommonClickSet(clickbtnMusic);
            }
            else if ("gravity".Equals(trans.gameObject.name))
            {
                clickbtnGravity = trans.gameObject.AddComponent<ClickButton>();
                clickbtnGravity.m_iSign = signBtnGravity;
                CommonClickSet(clickbtnGravity);
            }
            else if ("manual".Equals(trans.gameObject.name))
            {
                clickbtnManual = trans.gameObject.AddComponent<ClickButton>();
                clickbtnManual.m_iSign = signBtnManual;
                CommonClickSet(clickbtnManual);
            }
            else if ("sensitive".Equals(trans.gameObject.name))
            {
                clickbtnSensitive = trans.gameObject.AddComponent<ClickButton>();
                clickbtnSensitive.m_iSign = signBtnSensitive;
                CommonClickSet(clickbtnSensitive);
            }
            else if ("credit".Equals(trans.gameObject.name))
            {
                clickbtnCredit = trans.gameObject.AddComponent<ClickButton>();
                clickbtnCredit.m_iSign = signBtnCredit;
                CommonClickSet(clickbtnCredit);
            }
            else if ("notify".Equals(trans.gameObject.name))
            {
                clickbtnNotify = trans.gameObject.AddComponent<ClickButton>();
                clickbtnNotify.m_iSign = signBtnNotify;
                CommonClickSet(clickbtnNotify);
            }
            else if ("username".Equals(trans.gameObject.name))
            {
                clickbtnUsername = trans.gameObject.AddComponent<ClickButton>();
                clickbtnUsername.m_iSign = signBtnRandomUsername;
                CommonClickSet(clickbtnUsername);
            }
        }
    }

    //基类回调。通用
    private void CommonClickSet(ClickButton btn)
    {
        commonClickBtnDelegateSet(btn);
    }

    //基类回调。重要交互回调。按下
    public override bool commonTouchButton(BaseButton baseObj)
    {
        // Presses are ignored while a child UI is shown. In that case, and for the sensitivity
        // bar, the method returns false; every other sign returns true.
        if (bDisplayChildUI)
            return false;
        switch (baseObj.m_iSign)
        {
            case signBtnCancel:
                {
                    break;
                }
            case signBtnGravity:
                {
                    // The mode switches on press rather than on release, and SetControl re-skins
                    // both buttons at once.
                    CFileData.bGravity = true;
                    SetControl();
                    break;
                }
            case signBtnManual:
                {
                    CFileData.bGravity = false;
                    SetControl();
                    break;
                }
            case signBtnSound:
                {
                    break;
                }
            case signBtnMusic:
                {
                    break;
                }
            case signBtnSensitive:
                {
                    // Each press on the bar sets its width from the current pointer x.
                    ChangeSencitive();
                    return false;
                }
            case signBtnCredit:
                {
                    break;
                }
            case signBtnNotify:
                {
                    break;
                }
            case signBtnRandomUsername:
                {
                    break;
                }
        }
        return true;
    }

    //基类回调。重要交互回调。拖动
    public override void commonDragButton(BaseButton baseObj)
    {
        // No sign has a drag action, and the sensitivity sign has no case here, so dragging
        // changes nothing through this method.
        switch (baseObj.m_iSign)
        {
            case signBtnCancel:
                {
                    break;
                }
            case signBtnGravity:
                {
                    break;
                }
            case signBtnManual:
                {
                    break;
                }
            case signBtnSound:
                {
                    break;
                }
            case signBtnMusic:
                {
                    break;
                }
            case signBtnNotify:
                {
                    break;
                }
            case signBtnRandomUsername:
                {
                    break;
                }
        }
    }

    private void ChangeSencitive()
    {
        //取得当前触摸位置
        float xpos = -1;
        // Every platform except Android reads Input.mousePosition. On Android the first touch is
        // used, and with no touch xpos stays -1 and the method returns without changing anything.
        if (Application.platform != RuntimePlatform.Android)
        {
            xpos = Input.mousePosition.x;
        }
        else
        {
            if (Input.touches.Length > 0)
                xpos = (Input.touches[0].position).x;
        }

        if (xpos < 0)
            return;
        // Example: pointer x 300 px, background left 100 px and screen width 800 px give a bar 200
        // px wide and a knob at 300 / 800 = 0.375, matching the InitData example.
        rectSensitiveBar.width = xpos - fBackgroundLeft;
        objSensitiveBar.guiTexture.pixelInset = rectSensitiveBar;
        vtSensitivePos.x = xpos / Screen.width;
        if (fBackgroundWidth - rectSensitiveBar.width < 10)
            vtSensitivePos.x -= 0.01f;
        objSensitive.transform.position = vtSensitivePos;
    }

    /// <summary>
    /// Shared by the cancel button and the Android back key in Update, so both close the panel the
    /// same way.
    /// </summary>
    private void OnDealCancel()
    {
        OnClickBtnCancel();
    }

    //基类回调。重要交互回调。松开
    public override void commonClickButton(BaseButton baseObj)
    {
        // The button sound plays on every release before the switch runs, even for the sound
        // toggle itself.
        m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
        switch (baseObj.m_iSign)
        {
            case signBtnCancel:
                {
                    OnDealCancel();
                    break;
                }
            case signBtnGravity:
                {
                    break;
                }
            case signBtnManual:
                {
                    break;
                }
            case signBtnSound:
                {
                    // Only the stored flag and its checkmark change here, and no sound is started
                    // or stopped, unlike the music case below.
                    CFileData.bSound = !CFileData.bSound;
                    objSoundFlag.active = CFileData.bSound;
                    break;
                }
            case signBtnMusic:
                {
                    CFileData.bMusic = !CFileData.bMusic;
                    objMusicFlag.active = CFileData.bMusic;
                    // Music takes effect at once, because the background UI track is started or
                    // stopped here.
                    if (CFileData.bMusic)
                        m_oAudio.PlaySound(EuAudioType.enum_type_background_ui);
                    else
                        m_oAudio.StopSound(EuAudioType.enum_type_background_ui);
                    break;
                }
            case signBtnSensitive:
                {
                    break;
                }
            case signBtnCredit:
                {
                    // This flag stops Update and commonTouchButton on this panel while the credits
                    // are shown, and nothing in this class clears it.
                    bDisplayChildUI = true;
                    DynamicLoadUI.instance.ActiveCreditsUI();
                    break;
                }
            case signBtnNotify:
                {
                    CFileData.bNotify = !CFileData.bNotify;
                    objNotifyFlag.active = CFileData.bNotify;
                    break;
                }
            case signBtnRandomUsername:
                {
                    // The new name is drawn into CFileData.strUsername and then copied to the
                    // label.
                    CFileData.RandomUserName();
                    textUserName.text = CFileData.strUsername;
                    break;
                }
        }
    }

    private void OnClickBtnCancel()
    {
        // Sensitivity is saved as bar width over background width, for example 200 / 400 = 0.5,
        // the same fraction that InitData multiplies back.
        CFileData.SaveGameSet(rectSensitiveBar.width / fBackgroundWidth);
        // The close-notification event is sent only when notifications are off and
        // bFlurryCloseNotify is set, and SetFlurryCloseNofity is called right after it.
        if (!CFileData.bNotify && CFileData.bFlurryCloseNotify)
        {//flurry通知close notification
            Platform.flurryEvent_CloseNotification();
            CFileData.SetFlurryCloseNofity();
        }
        UIFirstPage.instance.SetNotification();
        // The start page updates its notification state and takes input again, the in-game control
        // is flagged for refresh, and this panel re-reads CFileData when its Update next runs.
        // Only after these steps is the panel deactivated.
        bRefresh = true;
        UIFirstPage.instance.bDisplayChildUI = false;
        UiPlayerGaming.bRefreshControl = true;
        DynamicLoadUI.instance.InactiveCenterUI();
    }

    //基类回调。重要交互回调。移开对象
    public override void commonLeaveButton(BaseButton baseObj)
    {
        // Leaving a button has no effect for any sign.
        switch (baseObj.m_iSign)
        {
            case signBtnCancel:
                {
                    break;
                }
            case signBtnGravity:
                {
                    break;
                }
            case signBtnManual:
                {
                    break;
                }
            case signBtnSound:
                {
                    break;
                }
            case signBtnMusic:
                {
                    break;
                }
            case signBtnNotify:
                {
                    break;
                }
            case signBtnRandomUsername:
                {
                    break;
                }
        }
    }
}
