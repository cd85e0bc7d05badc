/*
 * Shows the tool won on a first victory with its count, then saves it when claimed.
 * InitRewardToolCount must set the static tool and count before Start runs, since Start reads
 * them. The claim button plays a sound and saves through CFileData. After 0.1 s it clears
 * bShowFirstWonReward and hides the UI through DynamicLoadUI.
 */
using UnityEngine;
public class FirstWonRewardUI : UI_Logic
{

    public GUITexture guiTextureTool;
    public GUIText guiTextCount;
    public static bool bShowFirstWonReward;
    public Texture[] arrToolTexture;

    public GameObject objClaimReward;

    ClickButton clickbtnClaimReward;

    public static EuFirstWinTool euFirstWinTool;        // 表明第一次赢得的道具类型
    public static int iToolcount;		// 道具数
    // Use this for initialization
    void Start()
    {
        Init();
        int iType = (int)euFirstWinTool;
        // An out-of-range tool type leaves the texture unchanged, but the count still shows, e.g.
        // 3 gives "X3".
        if (iType >= 0 && iType < arrToolTexture.Length)
        {
            guiTextureTool.texture = arrToolTexture[iType];
        }
        guiTextCount.text = "X" + iToolcount;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void InitRewardToolCount(EuFirstWinTool firstWonTool, int count)
    {
        euFirstWinTool = firstWonTool;
        iToolcount = count;
    }

    public override void findTransform()
    {
        clickbtnClaimReward = objClaimReward.AddComponent<ClickButton>();

        clickbtnClaimReward.m_iSign = UI_Sign.FIRST_WON_REWARD_UI_CLAIM;

        commonClickBtnDelegateSet(clickbtnClaimReward);

    }

    public override bool commonTouchButton(BaseButton baseObj)
    {
        return true;
    }

    public override void commonClickButton(BaseButton baseObj)
    {
        int iSign = baseObj.m_iSign;
        switch (iSign)
        {
            case UI_Sign.FIRST_WON_REWARD_UI_CLAIM:
                {
                    CUIScenceAudio.instance.PlaySound(EuAudioType.enum_type_btn_wood);
                    CFileData.SaveFirstWonReward(euFirstWinTool, iToolcount);

				    // Invoke finds the method by its name string, so renaming DisableMyself needs
				    // this string changed too.
				    Invoke("DisableMyself", 0.1f);	// wait for the fileData to write the file
                } break;
        }
    }

    private void DisableMyself()
    {
        bShowFirstWonReward = false;
        DynamicLoadUI.instance.InactiveFirstWonRewardUI();
    }

    public override void commonLeaveButton(BaseButton baseObj)
    {
    }

    public override void commonDragButton(BaseButton baseObj)
    {
    }
}
