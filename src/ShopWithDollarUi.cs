/*
 * Runs the real-money shop screen. It finds named child objects under one parent, turns each into
 * a ClickButton tagged with an integer sign, and routes touch, leave and click events through
 * if-chains keyed on that sign. Touch and leave apply and then undo the pressed visuals. A click
 * plays a sound and then starts a billing call, a reward video, the offer screen, or a switch to
 * the tool shop. Going back locks the UI, shows a background, and after half a second reactivates
 * whichever screen DynamicLoadUI recorded as the shop's predecessor, so several static flags on
 * other classes are read and written here.
 */
using UnityEngine;

public class ShopWithDollarUi : UI_Logic
{
    /// <summary>
    /// Holds the latest instance, set in Awake. OnDestroy clears it only if it still points to this
    /// object, so destroying an older copy can't wipe a newer one.
    /// </summary>
    public static ShopWithDollarUi instance;
    private CAudio m_oAudio;

    /// <summary>
    /// These signs are given to each button in findTransform and compared in every event handler.
    /// The six purchase signs, 126 to 131, must stay contiguous because commonClickButton chooses
    /// the wood sound with a range test on them.
    /// </summary>
    private const int BUTTON_BACK = 120;
    private const int BUTTON_STORE = 121;
    private const int BUTTON_DAILYTASK = 122;
    private const int BUTTON_COIN = 123;
    private const int BUTTON_HORSE = 124;
    private const int BUTTON_OFFERTIME = 125;
    private const int BUTTON_SHOPWITHDOLLAR_ONE = 126;
    private const int BUTTON_SHOPWITHDOLLAR_TWO = 127;
    private const int BUTTON_SHOPWITHDOLLAR_THREE = 128;
    private const int BUTTON_SHOPWITHDOLLAR_FOUR = 129;
    private const int BUTTON_SHOPWITHDOLLAR_FIVE = 130;
    private const int BUTTON_SHOPWITHDOLLAR_SIX = 131;
    private const int BUTTON_VIDEOAD = 1000;

    public GameObject objShopWithDollarUiOpParent;

    public Texture textureSelectOffertime;
    public Texture textureNoSelectOffertime;

    public GUIText textCoinCount;
    public GameObject oOfferLight;
    public GUIText textOfTime, textOfCoin, textOfHorse;
    public Transform[] arrTransTextRemark;
    /// <summary>
    /// Original scale and position of the pressed card's remark and price texts. ShowTextDownEffect
    /// saves them and ShowTextUpEffect writes them back. There is only one set, so only one card's
    /// texts can be pressed at a time.
    /// </summary>
    private Vector3 vtOriScale, vtOriPos;
    public Transform[] arrTransTextPay;
    private Vector3 vtOriScalePay, vtOriPosPay;
    /// <summary>
    /// True while a card's texts are shrunk. A second down can't overwrite the saved originals, and
    /// an up without a down does nothing.
    /// </summary>
    private bool bDown = false;

    public Transform[] arrTransWealthOneChild, arrTransWealthTwoChild, arrTransWealthThreeChild;
    public Transform[] arrTransWealthFourChild, arrTransWealthFiveChild, arrTransWealthSixChild;

    private ClickButton clickbtnBack, clickbtnDailytask, clickbtnStore, clickbtnCoin, clickbtnHorse, clickbtnOffertime;
    private ClickButton clickbtnWealthOne, clickbtnWealthTwo, clickbtnWealthThree;
    private ClickButton clickbtnWealthFour, clickbtnWealthFive, clickbtnWealthSix;

    private ClickButton clickbtnVideoAD;
    /// <summary>
    /// Child named g under the button parent. It is handed to VideoBtn.Init and destroyed together
    /// with the video button when the platform hides that button.
    /// </summary>
    private GameObject g;

    private CGameData gameDataObj;
    public GUIText textStar;

    void Awake()
    {
        instance = this;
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
        // Audio is fetched before Init, but gameDataObj is only set after it. RefreshUI at the end
        // of Start is therefore the first point where gameDataObj is ready, and calling RefreshUI
        // before Start would find it null.
        m_oAudio = CUIScenceAudio.instance;
        Init();
        gameDataObj = CGameData.GetInstance();
        // When offers are off, the offer button and its light are destroyed and their fields set
        // to null. RefreshUI repeats the same block, and the null check on clickbtnOffertime makes
        // the removal happen only once.
        if (!CFileData.bShowOfferTime && clickbtnOffertime != null)
        {
            clickbtnOffertime.gameObject.SetActiveRecursively(false);
            textOfTime.text = string.Empty;
            textOfTime.gameObject.active = false;
            Destroy(clickbtnOffertime.gameObject);
            clickbtnOffertime = null;
            oOfferLight.active = false;
            Destroy(oOfferLight);
            oOfferLight = null;
        }
        RefreshUI();
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is updated while the offer-time or video-ad overlay is shown, including the
        // escape key, so back is ignored under an overlay.
        if (DynamicLoadUI.bShowOffertimeUI || DynamicLoadUI.bShowVideoADUI)
            return;

        if (CFileData.bShowOfferTime)
        {
            // The countdown text is rewritten every frame from CFileData.CheckOfferTime while
            // offers are enabled.
            textOfTime.text = CFileData.CheckOfferTime();
        }

        // UiOfferTime.bCancel works as a one-shot flag. It is cleared here after the offer button
        // goes back to its unselected texture, and this is skipped once the button has been
        // destroyed.
        if (UiOfferTime.bCancel && clickbtnOffertime != null)
        {
            clickbtnOffertime.guiTexture.texture = textureNoSelectOffertime;
            UiOfferTime.bCancel = false;
        }

        if (InputAndroidEscape())
        {
            DealBack();
            return;
        }
    }
    private void DealBack()
    {
        // The offer button is null once it has been removed, so its up animations and the light
        // are only touched while it still exists.
        if (clickbtnOffertime != null)
        {
            clickbtnOffertime.animation.Play("OfferTimeUpUI");
            textOfTime.animation.Play("OfferTimeUpText");
            oOfferLight.gameObject.active = false;
        }
        // The string must match the BackTOPriviousUi method name exactly, because ShiftUI runs it
        // through Invoke by name.
        ShiftUI("BackTOPriviousUi");
    }

    public void RefreshCoinCount()
    {
        textCoinCount.text = CFileData.coinCount.ToString();
    }

    public void RefreshUI()
    {
        RefreshCoinCount();
        // The star text comes from gameDataObj, which Start assigns.
        textStar.text = gameDataObj.ShowStar();

        if (!CFileData.bShowOfferTime && clickbtnOffertime != null)
        {
            clickbtnOffertime.gameObject.SetActiveRecursively(false);
            textOfTime.text = string.Empty;
            textOfTime.gameObject.active = false;
            Destroy(clickbtnOffertime.gameObject);
            clickbtnOffertime = null;
            oOfferLight.active = false;
            Destroy(oOfferLight);
            oOfferLight = null;
        }
        // Stable sounds stay muted while this screen is up. BackTOPriviousUi sets the flag back to
        // true when the screen is left.
        horseAnimationInStable.bPlaySound = false;
    }

    public override void findTransform()
    {
        string strBack = "back";
        string strDailytask = "dailytask";
        string strStore = "store";
        string strCoin = "coin";
        string strHorse = "horse";
        string strOffertime = "offertime";
        string strCardOne = "card1";
        string strCardTwo = "card2";
        string strCardThird = "card3";
        string strCardFour = "card4";
        string strCardFive = "card5";
        string strCardSix = "card6";
        string strVideoAD = "videoad";

        Transform transOpParent = objShopWithDollarUiOpParent.GetComponent<Transform>();
        // Iterating a Transform visits only its direct children. Each recognised name gets a new
        // ClickButton with its sign and the shared delegate setup, and unknown names are skipped.
        foreach (Transform op in transOpParent)
        {
            if (strBack.Equals(op.gameObject.name))
            {
                clickbtnBack = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnBack.m_iSign = BUTTON_BACK;
                commonClickSet(clickbtnBack);
            }
            else if (strDailytask.Equals(op.gameObject.name))
            {
                clickbtnDailytask = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnDailytask.m_iSign = BUTTON_DAILYTASK;
                commonClickSet(clickbtnDailytask);
            }
            else if (strStore.Equals(op.gameObject.name))
            {
                clickbtnStore = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnStore.m_iSign = BUTTON_STORE;
                commonClickSet(clickbtnStore);
            }
            else if (strCoin.Equals(op.gameObject.name))
            {
                clickbtnCoin = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnCoin.m_iSign = BUTTON_COIN;
                commonClickSet(clickbtnCoin);
            }
            else if (strHorse.Equals(op.gameObject.name))
            {
                clickbtnHorse = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnHorse.m_iSign = BUTTON_HORSE;
                commonClickSet(clickbtnHorse);
            }
            else if (strOffertime.Equals(op.gameObject.name))
            {
                clickbtnOffertime = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnOffertime.m_iSign = BUTTON_OFFERTIME;
                commonClickSet(clickbtnOffertime);
                // The offer button's rect is reset three times, at 0.6, 0.8 and 1.0 seconds.
                // ResetClickbtnOfferTime checks for null, so these delayed calls do nothing if the
                // button has been destroyed in the meantime.
                Invoke("ResetClickbtnOfferTime", 0.6f);
                Invoke("ResetClickbtnOfferTime", 0.8f);
                Invoke("ResetClickbtnOfferTime", 1.0f);
            }
            else if (strCardOne.Equals(op.gameObject.name))
            {
                clickbtnWealthOne = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnWealthOne.m_iSign = BUTTON_SHOPWITHDOLLAR_ONE;
                commonClickSet(clickbtnWealthOne);
            }
            else if (strCardTwo.Equals(op.gameObject.name))
            {
                clickbtnWealthTwo = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnWealthTwo.m_iSign = BUTTON_SHOPWITHDOLLAR_TWO;
                commonClickSet(clickbtnWealthTwo);
            }
            else if (strCardThird.Equals(op.gameObject.name))
            {
                clickbtnWealthThree = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnWealthThree.m_iSign = BUTTON_SHOPWITHDOLLAR_THREE;
                commonClickSet(clickbtnWealthThree);
            }
            else if (strCardFour.Equals(op.gameObject.name))
            {
                clickbtnWealthFour = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnWealthFour.m_iSign = BUTTON_SHOPWITHDOLLAR_FOUR;
                commonClickSet(clickbtnWealthFour);
            }
            else if (strCardFive.Equals(op.gameObject.name))
            {
                clickbtnWealthFive = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnWealthFive.m_iSign = BUTTON_SHOPWITHDOLLAR_FIVE;
                commonClickSet(clickbtnWealthFive);
            }
            else if (strCardSix.Equals(op.gameObject.name))
            {
                clickbtnWealthSix = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnWealthSix.m_iSign = BUTTON_SHOPWITHDOLLAR_SIX;
                commonClickSet(clickbtnWealthSix);
            }
            else if (strVideoAD.Equals(op.gameObject.name))
            {
                clickbtnVideoAD = op.gameObject.AddComponent(typeof(ClickButton)) as ClickButton;
                clickbtnVideoAD.m_iSign = BUTTON_VIDEOAD;
                commonClickSet(clickbtnVideoAD);
            }
        }

        // A child named g and a child named videoad must exist under the parent. Without videoad,
        // clickbtnVideoAD stays null and the next line throws.
        g = objShopWithDollarUiOpParent.transform.FindChild("g").gameObject;
        clickbtnVideoAD.GetComponent<VideoBtn>().Init(g);
        RefreshVideoBtnStatus();
        // On platforms that don't show the video button, the button and g are both hidden and then
        // destroyed.
        if (!Platform.IsShowVideoBtn())
        {
            this.g.SetActiveRecursively(false);
            this.clickbtnVideoAD.gameObject.SetActiveRecursively(false);
            Destroy(this.clickbtnVideoAD.gameObject);
            Destroy(this.g);
        }
    }

    public void RefreshVideoBtnStatus()
    {
        // The refresh is skipped when no video button was found.
        if (clickbtnVideoAD != null)
            clickbtnVideoAD.GetComponent<VideoBtn>().RefreshBunStatus();
    }

    private void ResetClickbtnOfferTime()
    {
        if (clickbtnOffertime != null)
            clickbtnOffertime.ResetRect();
    }
    private void commonClickSet(ClickButton btn)
    {
        commonClickBtnDelegateSet(btn);
    }

    public override bool commonTouchButton(BaseButton baseObj)
    {
        // Presses are refused while a UI shift holds the lock or an overlay is shown. The video
        // button is accepted only when Platform reports an ad is ready, and it gets no pressed
        // visuals.
        if (ShiftUiWithBackground.g_bLockUI)
            return false;
        if (DynamicLoadUI.bShowOffertimeUI || DynamicLoadUI.bShowVideoADUI)
        {
            return false;
        }
        int iSign = baseObj.m_iSign;
        if (iSign == BUTTON_VIDEOAD)
        {
            if (Platform.g_bAdIsReady)
                return true;
            else
                return false;
        }
        if (iSign == BUTTON_BACK)
        {
        }
        else if (iSign == BUTTON_STORE)
        {
        }
        else if (iSign == BUTTON_DAILYTASK)
        {
        }
        else if (iSign == BUTTON_COIN)
        {
            ButtonUpDownState.DownStateOfText(this.textOfCoin);
        }
        else if (iSign == BUTTON_HORSE)
        {
            ButtonUpDownState.DownStateOfText(this.textOfHorse);
        }
        else if (iSign == BUTTON_OFFERTIME)
        {
            // The selected texture set here is put back to the unselected one in
            // commonLeaveButton.
            this.clickbtnOffertime.guiTexture.texture = textureSelectOffertime;
            ButtonUpDownState.DownStateOfText(this.textOfTime);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_ONE)
        {
            // A card press moves the card's child transforms through ButtonUpDownState using the x
            // and y of the card texture's pixel inset. It also shrinks the matching remark and
            // price texts, and indexes 0 to 5 follow the card order.
            ButtonUpDownState.BtnDownState(this.arrTransWealthOneChild, 0, true, this.clickbtnWealthOne.guiTexture.pixelInset.x, this.clickbtnWealthOne.guiTexture.pixelInset.y, false);
            ShowTextDownEffect(0);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_TWO)
        {
            ButtonUpDownState.BtnDownState(this.arrTransWealthTwoChild, 1, true, this.clickbtnWealthTwo.guiTexture.pixelInset.x, this.clickbtnWealthTwo.guiTexture.pixelInset.y, false);
            ShowTextDownEffect(1);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_THREE)
        {
            ButtonUpDownState.BtnDownState(this.arrTransWealthThreeChild, 1, true, this.clickbtnWealthThree.guiTexture.pixelInset.x, this.clickbtnWealthThree.guiTexture.pixelInset.y, false);
            ShowTextDownEffect(2);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_FOUR)
        {
            ButtonUpDownState.BtnDownState(this.arrTransWealthFourChild, 1, true, this.clickbtnWealthFour.guiTexture.pixelInset.x, this.clickbtnWealthFour.guiTexture.pixelInset.y, false);
            ShowTextDownEffect(3);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_FIVE)
        {
            ButtonUpDownState.BtnDownState(this.arrTransWealthFiveChild, 1, true, this.clickbtnWealthFive.guiTexture.pixelInset.x, this.clickbtnWealthFive.guiTexture.pixelInset.y, false);
            ShowTextDownEffect(4);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_SIX)
        {
            ButtonUpDownState.BtnDownState(this.arrTransWealthSixChild, 1, true, this.clickbtnWealthSix.guiTexture.pixelInset.x, this.clickbtnWealthSix.guiTexture.pixelInset.y, false);
            ShowTextDownEffect(5);
        }

        // Every sign that gets past the guards is accepted, including those whose branches are
        // empty.
        return true;
    }
    void ShowTextDownEffect(int index)
    {
        // The index is checked against arrTransTextRemark only, so arrTransTextPay must be at
        // least as long.
        if (bDown || index < 0 || index >= arrTransTextRemark.Length)
            return;
        // For example, a remark text at scale (1,1,1) and y 0.5 becomes scale (0.9,0.9,0.9) at y
        // 0.507. The price text is scaled the same way and moves 0.015 left and 0.015 down.
        float scaleSize = 0.9f, posY = 0.007f, posPay = 0.015f;
        vtOriScale = arrTransTextRemark[index].localScale;
        arrTransTextRemark[index].localScale = vtOriScale * scaleSize;
        vtOriPos = arrTransTextRemark[index].position;
        arrTransTextRemark[index].position = new Vector3(vtOriPos.x, vtOriPos.y + posY, vtOriPos.z);
        vtOriScalePay = arrTransTextPay[index].localScale;
        arrTransTextPay[index].localScale = vtOriScalePay * scaleSize;
        vtOriPosPay = arrTransTextPay[index].position;
        arrTransTextPay[index].position = new Vector3(vtOriPosPay.x - posPay, vtOriPosPay.y - posPay, vtOriPosPay.z);
        bDown = true;
    }
    void ShowTextUpEffect(int index)
    {
        // This restores the single saved set, so the result is correct only for the index that was
        // last pressed down.
        if (!bDown || index < 0 || index >= arrTransTextRemark.Length)
            return;
        arrTransTextRemark[index].localScale = vtOriScale;
        arrTransTextRemark[index].position = vtOriPos;
        arrTransTextPay[index].localScale = vtOriScalePay;
        arrTransTextPay[index].position = vtOriPosPay;
        bDown = false;
    }

    public override void commonDragButton(BaseButton baseObj)
    {
        // Drag events are matched by sign, but none of the branches changes anything.
        int iSign = baseObj.m_iSign;
        if (iSign == BUTTON_BACK)
        {
        }
        else if (iSign == BUTTON_STORE)
        {
        }
        else if (iSign == BUTTON_DAILYTASK)
        {
        }
        else if (iSign == BUTTON_COIN)
        {
        }
        else if (iSign == BUTTON_HORSE)
        {
        }
        else if (iSign == BUTTON_OFFERTIME)
        {
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_ONE)
        {
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_TWO)
        {
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_THREE)
        {
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_FOUR)
        {
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_FIVE)
        {
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_SIX)
        {
        }
    }

    /// <summary>
    /// The tool shop is refreshed first if it already exists, then activated, and only after that
    /// is this screen deactivated.
    /// </summary>
    void ShiftToolUI()
    {
        if (ShopWithToolUI.instance != null)
            ShopWithToolUI.instance.RefreshUI();
        DynamicLoadUI.instance.ActiveShopWithToolUI();
        DynamicLoadUI.instance.InactiveShopWithDollarUI();
    }
    public override void commonClickButton(BaseButton baseObj)
    {
        int iSign = baseObj.m_iSign;
        // The sound plays before any action. For example, sign 128 (card three) plays wood, while
        // 125 (offer) and 1000 (video) play stone.
        if (iSign >= BUTTON_SHOPWITHDOLLAR_ONE &&
                iSign <= BUTTON_SHOPWITHDOLLAR_SIX)
        {
            m_oAudio.PlaySound(EuAudioType.enum_type_btn_wood);
        }
        else
        {
            m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
        }
        // The video branch returns early. It records this screen as the one beneath the ad only
        // when an ad is actually played.
        if (iSign == BUTTON_VIDEOAD)
        {
            if (Platform.g_bAdIsReady)
            {
                Platform.PlayAd();
                DynamicLoadUI.euBelowVideoAdUI = EuEnableUI.enum_ui_shop_dollar;
            }
            return;
        }
        if (iSign == BUTTON_BACK)
        {
            DealBack();
        }
        else if (iSign == BUTTON_STORE)
        {
        }
        else if (iSign == BUTTON_DAILYTASK)
        {
        }
        else if (iSign == BUTTON_COIN)
        {
        }
        else if (iSign == BUTTON_HORSE)
        {
            // The switch to the tool shop is delayed by 0.1 seconds through Invoke by name.
            Invoke("ShiftToolUI", 0.1f);
        }
        else if (iSign == BUTTON_OFFERTIME)
        {
            // The flag is set before the offer screen is activated.
            UiOfferTime.bFromShopUI = true;
            DynamicLoadUI.instance.ActiveOfferTimeUI();
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_ONE)
        {
            BuyCoin(0);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_TWO)
        {
            BuyCoin(1);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_THREE)
        {
            BuyCoin(2);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_FOUR)
        {
            BuyCoin(3);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_FIVE)
        {
            BuyCoin(4);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_SIX)
        {
            BuyCoin(5);
        }
    }
    private void BuyCoin(int index)
    {
        // The index must fall within this six-entry table. Anything outside it returns without a
        // billing call; otherwise the same index is passed to Platform.callBilling.
        int[] iCoins = { 5000, 13800, 30000, 65000, 175000, 375000 };
        if (index < 0 || index >= iCoins.Length)
            return;

        //增加IAP购买接口
        if (!Platform.callBilling(index))
        {
        }
    }

    public override void commonLeaveButton(BaseButton baseObj)
    {
        int iSign = baseObj.m_iSign;
        if (iSign == BUTTON_BACK)
        {
        }
        else if (iSign == BUTTON_STORE)
        {
        }
        else if (iSign == BUTTON_DAILYTASK)
        {
        }
        else if (iSign == BUTTON_COIN)
        {
            // Each branch here reverses the matching pressed state that commonTouchButton set.
            ButtonUpDownState.UpStateOfText(this.textOfCoin);
        }
        else if (iSign == BUTTON_HORSE)
        {
            ButtonUpDownState.UpStateOfText(this.textOfHorse);
        }
        else if (iSign == BUTTON_OFFERTIME)
        {
            ButtonUpDownState.UpStateOfText(this.textOfTime);
            // The offer button is used here without a null check, so it relies on the button still
            // existing whenever its leave event fires.
            this.clickbtnOffertime.guiTexture.texture = textureNoSelectOffertime;
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_ONE)
        {
            ButtonUpDownState.BtnUpState(this.arrTransWealthOneChild, false);
            ShowTextUpEffect(0);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_TWO)
        {
            ButtonUpDownState.BtnUpState(this.arrTransWealthTwoChild, false);
            ShowTextUpEffect(1);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_THREE)
        {
            ButtonUpDownState.BtnUpState(this.arrTransWealthThreeChild, false);
            ShowTextUpEffect(2);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_FOUR)
        {
            ButtonUpDownState.BtnUpState(this.arrTransWealthFourChild, false);
            ShowTextUpEffect(3);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_FIVE)
        {
            ButtonUpDownState.BtnUpState(this.arrTransWealthFiveChild, false);
            ShowTextUpEffect(4);
        }
        else if (iSign == BUTTON_SHOPWITHDOLLAR_SIX)
        {
            ButtonUpDownState.BtnUpState(this.arrTransWealthSixChild, false);
            ShowTextUpEffect(5);
        }
    }

    void ShiftUI(string strFunctionName)
    {
        // This runs only while g_bEnableShift is true, and it clears the flag, so repeated presses
        // during a shift schedule nothing more; this method never sets the flag back. The lock it
        // sets makes commonTouchButton refuse every press until something else releases it.
        if (ShiftUiWithBackground.g_bEnableShift)
        {
            ShiftUiWithBackground.fStartTime = Time.time;
            ShiftUiWithBackground.g_bLockUI = true;
            DynamicLoadUI.instance.ActiveBlackgroundUI();
            // The named method runs 0.5 seconds later, after the background UI has been activated.
            Invoke(strFunctionName, 0.5f);
            ShiftUiWithBackground.g_bEnableShift = false;
        }
    }
    void BackTOPriviousUi()
    {
        horseAnimationInStable.bPlaySound = true;
        // This screen is deactivated before the previous screen is activated.
        this.gameObject.SetActiveRecursively(false);
        switch (DynamicLoadUI.euShopPriviourUI)
        {
            case EuEnableUI.enum_ui_main:
                UiMain.bRefreshData = true;
                DynamicLoadUI.instance.ActiveMainUI();
                // Returning to the main screen also sets its refresh flag and the open-door flag
                // on ShiftHorseOp.
                ShiftHorseOp.GetInstance().SetOpenDoorFlag();
                break;
            case EuEnableUI.enum_ui_level:
                ChooseLevel.bRefreshSmallLevel = true;
                DynamicLoadUI.instance.ActiveLevelUI();
                break;
            case EuEnableUI.enum_ui_level_info:
                DynamicLoadUI.instance.ActiveLevelInfoUI();
                break;
            case EuEnableUI.enum_ui_horse_select:
                DynamicLoadUI.instance.ActiveHorseSelectUI();
                break;
            case EuEnableUI.enum_ui_update_horse:
                UpdateHorse.bShow = true;
                DynamicLoadUI.instance.ActiveUpdateHorseUI();
                break;
            // Returning to the offer screen also reopens the update-horse screen, with its show
            // flag set.
            case EuEnableUI.enum_ui_offtime:
                DynamicLoadUI.instance.ActiveOfferTimeUI();
                UpdateHorse.bShow = true;
                DynamicLoadUI.instance.ActiveUpdateHorseUI();
                break;
            // An unknown predecessor falls back to the main screen with its refresh flag set, but
            // without the open-door flag.
            default:
                UiMain.bRefreshData = true;
                DynamicLoadUI.instance.ActiveMainUI();
                break;
        }
    }
}
