/*
 * Builds and runs the results screen shown when a race ends. Start marks the race as ended and
 * resolves the buttons. ShowResult then scores up to three level tasks against the horse's stats,
 * sums coin rewards, counts stars and saves progress. Start uses the star count to choose the win
 * or fail art, sounds and button layout, then schedules Invoke calls that reveal task lines,
 * rewards and stars half a second apart while Update counts the total up. Button clicks pick the
 * next UI or game scene, tear down and load ShiftScence.
 */
using System;
using UnityEngine;

public class UiEnd : UI_Logic
{
    public Material materialYellow;

    CAudio m_oAudio;

	public GameObject uiEndOp;
    public GameObject uiEndShow;

	const string m_strQuit = "quit";
	const string m_strRestart = "restart";
	const string m_strNext = "next";
    const string m_strGo = "go";

	ClickButton clickbtnQuit;
	ClickButton clickbtnRestart;
	ClickButton clickbtnNext;
    ClickButton clickbtnGo;

    /// <summary>
    /// These are indexed in step with the three task slots. Start walks arrStar.Length entries of
    /// both arrays and of the three-element arrFlagShow, so arrCoinFlag needs at least as many
    /// entries as arrStar, and arrStar no more than three.
    /// </summary>
    public GameObject[] arrCoinFlag;
    public GameObject[] arrStar;
    /// <summary>
    /// ShowResult fills these by child name, with index 0, 1 and 2 holding the task line and reward
    /// label for tasks one to three. iTask counts only tasks whose type is not notask.
    /// </summary>
    GameObject[] arrTask;
    GameObject[] arrReward;
    int iTask = 0;
    GameObject oWin = null;
    GameObject oFailed = null;

    // about the task 
    string textWorkOne = "textworkone";
    string textRewardOne = "textrewardone";
    string textWorkTwo = "textworktwo";
    string textRewardTwo = "textrewardtwo";
    string textWorkThree = "textworkthree";
    string textRewardThree = "textrewardthree";
    string textRewardResult = "textresult";
    string strWin = "win";
    string strFailed = "failed";

    /// <summary>
    /// levelStarCount is the number of tasks met, copied from ShowResult. totalReward is the coin
    /// sum that Update counts up at rewardPerSecond while bUpdateTotalReward is set.
    /// </summary>
    int levelStarCount = 0;
    int totalReward = 0;
    float rewardPerSecond = 0f;
    bool bUpdateTotalReward = false;
    GUIText textTotalReward;

    /// <summary>
    /// fShownReward keeps the fractional running count, and iShow is its truncated value, which is
    /// the number displayed.
    /// </summary>
    float fShownReward = 0f;
    int iShow = 0;

    /// <summary>
    /// arrFlagShow[i] records that task i was met, so ResultShow_i also shows that slot's coin
    /// flag.
    /// </summary>
    bool[] arrFlagShow = new bool[3];

    bool bRewardLevel = false;
    bool bTutorialLevel = false;

    /// <summary>
    /// Static, so the sum of each level's fADTime carries from one end screen to the next; the end
    /// of Start uses and resets it.
    /// </summary>
    static float fGameRunTime;

    public Texture textureUpgrade;
    public Texture textureMyhorse;
    public Texture textureLevels;

	void Awake()
	{
		Platform.GetServerTime();
        // Runs before Start, so the gaming UI is already inactive when the results are built.
        GamingScenceUIMgr.instance.InactiveGamingUI();
	}
	
	void Start()
    {
        m_oAudio = CGameScenceAudio.m_oInstance;

		GameLogic.m_euRaceState = EuRaceState.raceEnd;

        // Every sixth level is a reward level. With the zero-based index 5, (5+1) % 6 == 0, and
        // the same holds for 11, 17 and so on.
        if ((ChooseLevel.m_iLevelNum+1) % 6 == 0)
        {
            bRewardLevel = true;
        }

        // These arrays are allocated before ShowResult, which stores the found task and reward
        // objects into them.
        arrTask = new GameObject[3];
        arrReward = new GameObject[3];

        Init();

        // This reset must come before ShowResult, because ShowResult sets arrFlagShow entries to
        // true for met tasks. Resetting afterwards would clear those flags and hide every coin
        // flag.
        for (int i = 0; i < arrStar.Length; i++)
        {
            arrStar[i].active = false;
            arrCoinFlag[i].active = false;
            arrFlagShow[i] = false;
        }

        // ShowResult sets levelStarCount, iTask, oWin and oFailed, and everything below depends on
        // them.
        ShowResult();

        m_oAudio.StopSound(EuAudioType.enum_type_background_game);

        // At least one task met counts as a win. On a reward level Restart is hidden and Go and
        // Next split the row at x 0.4 and 0.6. Otherwise Restart, Go and Next sit at 0.35, 0.51
        // and 0.67. Both win paths point Go at the level list.
        if (levelStarCount > 0)
        {
            m_oAudio.PlaySound(EuAudioType.enum_type_match_win);
            oWin.active = true;
            if ((ChooseLevel.m_iLevelNum + 1) % 6 == 0)
            {
                clickbtnRestart.transform.gameObject.active = false;
                clickbtnGo.transform.position = new Vector3(0.4f, 0.25f, 2f);
                clickbtnNext.transform.position = new Vector3(0.6f, 0.25f, 2f);
                EnterStableOfCamera.g_euActiveCurUi = EuEnableUI.enum_ui_level;
                clickbtnGo.guiTexture.texture = textureLevels;

                ShiftHorseOp.bBuyHorseFlag = true;
            }
            else
            {
                clickbtnRestart.transform.position = new Vector3(0.35f, 0.25f, 2f);
                clickbtnGo.transform.position = new Vector3(0.51f, 0.25f, 2f);

                clickbtnGo.guiTexture.texture = textureLevels;
                EnterStableOfCamera.g_euActiveCurUi = EuEnableUI.enum_ui_level;
                clickbtnNext.transform.position = new Vector3(0.67f, 0.25f, 2f);
            }
        }
        else 
        {
            // On failure Next takes the level-list texture and the middle slot. Go leads to a
            // horse screen chosen by ShiftToGuideUI, and its texture is matched to that choice.
            oFailed.active = true;
            m_oAudio.PlaySound(EuAudioType.enum_type_match_lose);
            clickbtnRestart.transform.position = new Vector3(0.35f, 0.25f, 2f);
            clickbtnNext.transform.position = new Vector3(0.51f, 0.25f, 2f);

            clickbtnNext.gameObject.guiTexture.texture = textureLevels;
            clickbtnGo.transform.position = new Vector3(0.67f, 0.25f, 2f);
            EnterStableOfCamera.g_euActiveCurUi = ShiftToGuideUI();
            if (EnterStableOfCamera.g_euActiveCurUi == EuEnableUI.enum_ui_horse_select)
            {
                clickbtnGo.guiTexture.texture = textureUpgrade;
            }
            else if (EnterStableOfCamera.g_euActiveCurUi == EuEnableUI.enum_ui_update_horse)
            {
                clickbtnGo.guiTexture.texture = textureMyhorse;
                ShiftHorseOp.bBuyHorseFlag = true;
            }
        }
        clickbtnRestart.ResetRect();
        clickbtnNext.ResetRect();
        clickbtnGo.ResetRect();

        // The reveal timeline moves in 0.5 s steps: task i appears at i*0.5 and its reward at
        // (i+1)*0.5, then stars start at iTask*0.5. For two tasks and one star, TaskShow_0 runs at
        // 0, ResultShow_0 and TaskShow_1 at 0.5, and ResultShow_1 and DelayShow_0 at 1.0. Invoke
        // finds methods by name, so renaming them breaks this without a compile error.
        int iIndex = 0;

        for (int i = 0; i < iTask; i++)
        {
            Invoke("TaskShow_" + i.ToString(), iIndex * 0.5f);
            Invoke("ResultShow_" + i.ToString(), (iIndex + 1) * 0.5f);
            iIndex += 1;
        }

        for (int i =0;i < levelStarCount;i++)
        {
            Invoke("DelayShow_" + i.ToString(), iIndex * 0.5f);
            iIndex += 1;
        }
        
        Platform.showFeatureView(FeatureViewPosType.MIDDLE);
        // Each end screen adds its level's fADTime. Once the sum reaches 1, the small full-screen
        // view is shown and the sum restarts. With fADTime 0.5 it appears on every second end
        // screen; with 0.34 on every third.
        fGameRunTime += LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].fADTime;
		if (fGameRunTime >= 1f) {
			Platform.showFullScreenSmall();
			fGameRunTime = 0f;
		}
	}

    void Update()
    {
        if (bUpdateTotalReward)
        {
            UpdateTotalReward();
        }

        // Escape only closes the small full-screen view, and only while it is showing; otherwise
        // the frame ends here.
        if (InputAndroidEscape() && Platform.isFullScreenSmallShowing ()) {
			Platform.hideFullScreenSmall();
		} else {
			return;
		}
    }

    /// <summary>
    /// Counts the displayed total up from zero. rewardPerSecond is totalReward/2, so the count
    /// takes about two seconds: 300 coins add 150 per second, about 2.5 per frame at 60 fps. The
    /// clamp stops the count at 300, and the flag clears once the shown integer equals the total.
    /// </summary>
    void UpdateTotalReward()
    {
        fShownReward += rewardPerSecond * Time.deltaTime;
        fShownReward = fShownReward > totalReward ? totalReward : fShownReward;
        iShow = (int)fShownReward;
        textTotalReward.text = " " + iShow.ToString();
        if (iShow == totalReward)
        {
            bUpdateTotalReward = false;
        }
    }

    /// <summary>
    /// DelayShow_0 to DelayShow_2 each light one star with a sound. Start invokes only the first
    /// levelStarCount of them.
    /// </summary>
    void DelayShow_0()
    {
        arrStar[0].active = true;
        m_oAudio.PlaySound(EuAudioType.enum_type_star);
    }

    void DelayShow_1()
    {
        arrStar[1].active = true;
        m_oAudio.PlaySound(EuAudioType.enum_type_star);
    }

    void DelayShow_2()
    {
        arrStar[2].active = true;
        m_oAudio.PlaySound(EuAudioType.enum_type_star);
    }

    void TaskShow_0()
    {
        arrTask[0].active = true;
		if (CFileData.bSound) {
        	arrTask[0].gameObject.audio.Play();
		}
    }

    void TaskShow_1()
    {
        arrTask[1].active = true;
		if (CFileData.bSound) {
        	arrTask[1].gameObject.audio.Play();
		}
    }

    void TaskShow_2()
    {
        arrTask[2].active = true;
		if (CFileData.bSound) {
        	arrTask[2].gameObject.audio.Play();
		}
    }

    /// <summary>
    /// Reward labels read "x" plus the amount, so a zero reward keeps the label and coin flag
    /// hidden. Otherwise the label appears and the flag shows only if the task was met.
    /// </summary>
    void ResultShow_0()
    {
        if (!arrReward[0].guiText.text.Equals("x0"))
        {
            arrReward[0].active = true;
            arrCoinFlag[0].active = arrFlagShow[0];
        }
    }

    void ResultShow_1()
    {
        if (!arrReward[1].guiText.text.Equals("x0"))
        {
            arrReward[1].active = true;
            arrCoinFlag[1].active = arrFlagShow[1];
        }
    }

    void ResultShow_2()
    {
        if (!arrReward[2].guiText.text.Equals("x0"))
        {
            arrReward[2].active = true;
            arrCoinFlag[2].active = arrFlagShow[2];
        }
    }

    /// <summary>
    /// Decides whether one task was met. Jumps, coins, speed tools and perfect jumps must reach
    /// taskParam; time and rank pass at or below it. Running all the way compares distance with the
    /// level's match length and ignores taskParam, and crossing all barriers needs zero hits.
    /// Negative types and types without a case give false. Example: jumpbar with taskParam 5 passes
    /// at 6 jumps, and morethanrank with 3 passes at rank 2.
    /// </summary>
    bool IsGetReward(EuTaskType taskType,short taskParam)
    {
        int i_taskType = (int)taskType;
        if (i_taskType < 0)
        {
            return false;
        }
        // Task checks read CPlayer's horse, while the coin totals in ShowResult read GameLogic's
        // horse array at CommonData.m_AiCount.
        CHorse oHorse = CPlayer.m_oInstance.m_objHorse;
        switch (taskType)
        {
            case EuTaskType.enum_tasktype_runalltheway:
                {
                    if (oHorse.m_fTotalRunLength >= LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sMatchLength)
                    {
                        return true;
                    }
                }
                break;
            case EuTaskType.enum_tasktype_jumpbar:
                {
                    if (oHorse.m_iJumpTimesSuccess >= taskParam)
                    {
                        return true;
                    }
                }
                break;
            case EuTaskType.enum_tasktype_collectcoins:
                {
                    if (oHorse.m_iCoinCount >= taskParam)
                    {
                        return true;
                    }
                }
                break;
            case EuTaskType.enum_tasktype_completeontime:
                {
                    if (oHorse.GetSecondData() <= taskParam)
                    {
                        return true;
                    }
                }
                break;
            case EuTaskType.enum_tasktype_morethanrank:
                {
                    if (oHorse.m_iRank <= taskParam)
                    {
                        return true;
                    }
                }
                break;
            case EuTaskType.enum_task_across_all_barrier:
				{
					if (oHorse.m_iHitCount == 0) {
						return true;
					}
				}
				break;
            case EuTaskType.enum_tasktype_gainaddspeedtool:
                {
                    if (oHorse.m_iHitAriseSpeedToolTimes >= taskParam)
                    {
                        return true;
                    }
                }
                break;
            case EuTaskType.enum_tasktype_perfectjumpnum:
                {
                    if (oHorse.m_iPerfectJumpCount >= taskParam)
                    {
                        return true;
                    }
                }
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Matches children of uiEndShow by exact name to fill task lines, reward labels, the total
    /// label and the win and fail headers, hiding each one as it is found. Each met task adds its
    /// reward, a star and a yellow label. Example: rewards of 100, 50 and 20 with tasks one and
    /// three met give totalReward 120 and two stars.
    /// </summary>
    void ShowResult()
    {
        Transform[] arrTransform = uiEndShow.GetComponentsInChildren<Transform>();
        // iReward is reused by each reward slot and is reloaded from that slot's level data before
        // use, so the order of the children does not matter.
        short iReward = 0;
        int iStarCount = 0;

        for (int i = 0,i_max = arrTransform.Length; i < i_max; i++)
        {
            if (textWorkOne.Equals(arrTransform[i].gameObject.name))
            {
                arrTransform[i].gameObject.guiText.text = LevelInformation.GetTaskOneDesc(ChooseLevel.m_iLevelNum);
                arrTransform[i].gameObject.active = false;
                arrTask[0] = arrTransform[i].gameObject;
                // Only real tasks count toward iTask, which sets how many TaskShow_ and
                // ResultShow_ calls Start schedules.
                if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euTaskOne != EuTaskType.enum_tasktype_notask)
                {
                    iTask += 1;
                }
            }
            else if (textRewardOne.Equals(arrTransform[i].gameObject.name))
            {
                arrTransform[i].gameObject.active = false;
                arrReward[0] = arrTransform[i].gameObject;
                iReward = LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sRewardOne;
                if (IsGetReward(LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euTaskOne, LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sParamTaskOne))
                {
                    totalReward += iReward;
                    iStarCount += 1;
                    arrTransform[i].gameObject.guiText.material = materialYellow;
                    arrFlagShow[0] = true;
                }
                arrTransform[i].gameObject.guiText.text = "x"+ iReward.ToString();
            }
            else if (textWorkTwo.Equals(arrTransform[i].gameObject.name))
            {
                arrTransform[i].gameObject.guiText.text = LevelInformation.GetTaskTwoDesc(ChooseLevel.m_iLevelNum);
                arrTransform[i].gameObject.active = false;
                arrTask[1] = arrTransform[i].gameObject;
                if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euTaskTwo != EuTaskType.enum_tasktype_notask)
                {
                    iTask += 1;
                }
            }
            else if (textRewardTwo.Equals(arrTransform[i].gameObject.name))
            {
                arrTransform[i].gameObject.active = false;
                arrReward[1] = arrTransform[i].gameObject;
                iReward = LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sRewardTwo;
                if (IsGetReward(LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euTaskTwo, LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sParamTaskTwo))
                {
                    totalReward += iReward;
                    iStarCount += 1;
                    arrTransform[i].gameObject.guiText.material = materialYellow;
                    arrFlagShow[1] = true;
                }
                arrTransform[i].gameObject.guiText.text = "x" + iReward.ToString();
            }
            else if (textWorkThree.Equals(arrTransform[i].gameObject.name))
            {
                arrTransform[i].gameObject.guiText.text = LevelInformation.GetTaskThreeDesc(ChooseLevel.m_iLevelNum);
                arrTransform[i].gameObject.active = false;
                arrTask[2] = arrTransform[i].gameObject;
                if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euTaskThree != EuTaskType.enum_tasktype_notask)
                {
                    iTask += 1;
                }
            }
            else if (textRewardThree.Equals(arrTransform[i].gameObject.name))
            {
                arrTransform[i].gameObject.active = false;
                arrReward[2] = arrTransform[i].gameObject;
                iReward = LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sRewardThree;
                if (IsGetReward(LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euTaskThree, LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sParamTaskThree))
                {
                    totalReward += iReward;
                    iStarCount += 1;
                    arrTransform[i].gameObject.guiText.material = materialYellow;
                    arrFlagShow[2] = true;
                }
                arrTransform[i].gameObject.guiText.text = "x" + iReward.ToString();
            }
            else if (textRewardResult.Equals(arrTransform[i].gameObject.name))
            {
                textTotalReward = arrTransform[i].gameObject.guiText;
            }
            else if (strWin.Equals(arrTransform[i].gameObject.name))
            {
                oWin = arrTransform[i].gameObject;
                oWin.active = false;
            }
            else if (strFailed.Equals(arrTransform[i].gameObject.name))
            {
                oFailed = arrTransform[i].gameObject;
                oFailed.active = false;
            }
        }
        // On a reward level each collected coin is worth five more, so 40 coins add 200. Saving
        // the reward-level index is deferred by one second.
        if (bRewardLevel)
        {
            totalReward += GameLogic.instance.m_InstanHorse.m_arrHorse[CommonData.m_AiCount].m_iCoinCount * 5;

            Invoke("SaveCoinLevelTime",1f);
        }

        // A positive total is counted up over two seconds by Update. A zero total is written at
        // once, since there is nothing to animate.
        if (totalReward > 0)
        {
            rewardPerSecond = totalReward / 2f;
            bUpdateTotalReward = true;
            m_oAudio.PlaySound(EuAudioType.enum_type_reward);
        }
        else
        {
            textTotalReward.text = " " + totalReward.ToString();
        }

        levelStarCount = iStarCount;
        // A win on level index 6 before CFileData.bOfferTimeTutorial is set raises
        // bShowLevelOffertime. That flag also makes Next go to the level list instead of level
        // info.
        if (levelStarCount > 0 && ChooseLevel.m_iLevelNum == 6 && !CFileData.bOfferTimeTutorial)
        {
            ChooseLevel.bShowLevelOffertime = true;
        }

        if (levelStarCount > 0)
        {
            // The reported level number is one-based.
            Platform.flurryEvent_TodayLevelWonTime(ChooseLevel.m_iLevelNum + 1);
        }

        // A win on level index 1 while CFileData.bShowRateUI is set raises the rate prompt and
        // calls SetShowRateUI. That flag also routes Next to the level list.
        if (ChooseLevel.m_iLevelNum == 1 && levelStarCount > 0 && CFileData.bShowRateUI)
        {
            ChooseLevel.bShowRateUI = true;
            CFileData.SetShowRateUI();
        }

        // Saved coins are those picked up in the race plus totalReward, which on a reward level
        // already includes the fivefold bonus.
        int coins = GameLogic.instance.m_InstanHorse.m_arrHorse[CommonData.m_AiCount].m_iCoinCount + totalReward;
        CFileData.SetLevelStarAndCoin(ChooseLevel.m_iLevelNum, levelStarCount, coins);
		
        
        // The daily counters add this race's perfect jumps and coins and are saved immediately.
        CFileData.nTodayPerfectJumpBarTimes += GameLogic.instance.m_InstanHorse.m_arrHorse[CommonData.m_AiCount].m_iPerfectJumpCount;
        CFileData.SaveTodayJumpBarTimes();
        CFileData.nTodayCollectCoin += GameLogic.instance.m_InstanHorse.m_arrHorse[CommonData.m_AiCount].m_iCoinCount;
        CFileData.SaveTodayCollectCoin();

        // The first finished race completes the base tutorial, and bTutorialLevel then sends Next
        // to the main UI.
        if (!CFileData.bCompleteBaseOperationOfTutorial)
        {
            CFileData.SaveCompleteBaseOperationTutorial();
            bTutorialLevel = true;
        }
    }

    /// <summary>
    /// Turns the zero-based level index into a reward-level index: level 5 gives (5+1)/6-1 = 0, and
    /// level 11 gives 1.
    /// </summary>
    void SaveCoinLevelTime()
    {
        CFileData.SaveEndRewardLevel((ChooseLevel.m_iLevelNum + 1) / 6 - 1);
    }

    public override void findTransform()
    {
        // GetComponentInChildren<Transform> returns uiEndOp's own Transform, and iterating a
        // Transform yields its direct children, so the buttons must be immediate children. Quit,
        // restart and next match case-insensitively, but go must match exactly.
        foreach (Transform objTransform in uiEndOp.GetComponentInChildren<Transform>())
        {
            if (objTransform.name.ToLower().Equals(m_strQuit))
            {
                clickbtnQuit = objTransform.gameObject.AddComponent<ClickButton>();
                clickbtnQuit.m_iSign = (int)EuGamingUIButtonSign.enum_type_back2mainmenu;
                commonClickbtnSet(clickbtnQuit);
            }
            else if (objTransform.name.ToLower().Equals(m_strRestart))
            {
                clickbtnRestart = objTransform.gameObject.AddComponent<ClickButton>();
                clickbtnRestart.m_iSign = (int)EuGamingUIButtonSign.enum_type_restart;
                commonClickbtnSet(clickbtnRestart);
            }
            else if (objTransform.name.ToLower().Equals(m_strNext))
            {
                clickbtnNext = objTransform.gameObject.AddComponent<ClickButton>();
                clickbtnNext.m_iSign = (int)EuGamingUIButtonSign.enum_type_next;
                commonClickbtnSet(clickbtnNext);
            }
            else if (objTransform.name.Equals(m_strGo))
            {
                clickbtnGo = objTransform.gameObject.AddComponent<ClickButton>();
                clickbtnGo.m_iSign = (int)EuGamingUIButtonSign.enum_type_go;
                commonClickbtnSet(clickbtnGo);
            }
        }
    }

    void commonClickbtnSet(ClickButton btnObj)
    {
        commonClickBtnDelegateSet(btnObj);
    }

    /// <summary>
    /// Returns true for every button without acting on it.
    /// </summary>
    public override bool commonTouchButton(BaseButton baseObj)
    {
		switch (baseObj.m_iSign)
		{
		case (int)EuGamingUIButtonSign.enum_type_restart: break;
		case (int)EuGamingUIButtonSign.enum_type_next: break;
		case (int)EuGamingUIButtonSign.enum_type_go: break;
        default: break;
		}

        return true;
    }

    public override void commonDragButton(BaseButton baseObj)
    {
		switch (baseObj.m_iSign)
		{
        case (int)EuGamingUIButtonSign.enum_type_restart: break;
        case (int)EuGamingUIButtonSign.enum_type_next: break;
        case (int)EuGamingUIButtonSign.enum_type_go: break;
        default: break;
		}
    }

    public override void commonClickButton(BaseButton baseObj)
    {
        // Every click plays the stone button sound first. Next and Go return to the UI through
        // ShiftScence, while Restart picks a game scene type. Any other sign, including quit's,
        // only plays the sound.
        m_oAudio.PlaySound(EuAudioType.enum_type_btn_stone);
		switch (baseObj.m_iSign)
        {
            case (int)EuGamingUIButtonSign.enum_type_next:
                {
					UiMain.bResetDataOfCameraAndDoor = true;

                    EnterStableOfCamera.bActive = true;

                    // After the tutorial race Next goes to the main UI. Otherwise it goes to level
                    // info after a win with no rate, offer-time or first-win screen pending, and
                    // to the level list in every other case.
                    if (!bTutorialLevel)
                    {
						if (levelStarCount > 0 && ! ChooseLevel.bShowRateUI && ! ChooseLevel.bShowLevelOffertime && ! ChooseLevel.bShowFirstWonReward) {
                            EnterStableOfCamera.g_euActiveCurUi = EuEnableUI.enum_ui_level_info;
                        }
                        else
                        {
                            EnterStableOfCamera.g_euActiveCurUi = EuEnableUI.enum_ui_level;
                        }
                    }
                    else
                    {
                        EnterStableOfCamera.g_euActiveCurUi = EuEnableUI.enum_ui_main;
                    }
                    gameObject.SetActiveRecursively(false);
                    ShiftToNextScence.g_euShiftNextScence = EuShiftNextScence.enum_next_scence_ui;
                    SetEndWork();
                    Application.LoadLevel("ShiftScence");
                }
                break;
            case (int)EuGamingUIButtonSign.enum_type_restart:
                {
                    gameObject.SetActiveRecursively(false);
                    SetGamingScence();
                    SetEndWork();
                    Application.LoadLevel("ShiftScence");
                }
                break;
            case (int)EuGamingUIButtonSign.enum_type_go:
                {
					// Go keeps the g_euActiveCurUi chosen in Start: the level list on a win, or a
					// horse screen on failure.
					UiMain.bResetDataOfCameraAndDoor = true;

                    EnterStableOfCamera.bActive = true;

                    gameObject.SetActiveRecursively(false);
                    ShiftToNextScence.g_euShiftNextScence = EuShiftNextScence.enum_next_scence_ui;
                    SetEndWork();
                    Application.LoadLevel("ShiftScence");
                }
				break;
            default: break;
        }
    }

    /// <summary>
    /// Shared teardown before ShiftScence loads: hides the feature view, stops the background track
    /// and unloads unused assets.
    /// </summary>
    void SetEndWork()
    {
        Platform.hideFeatureView();
        CGameScenceAudio.m_oInstance.StopSound(EuAudioType.enum_type_background_game);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Returns horse_select if any of the current horse's four arrEuipLevelHorse entries differs
    /// from 5, and update_horse only when all four equal 5. For entries 5, 5, 3, 5 the third one
    /// returns horse_select.
    /// </summary>
    EuEnableUI ShiftToGuideUI()
    {
        int iHorseIndex = ShiftHorseOp.iCurHorseIndex;
        for (int i = 0; i < 4; i++)
        {
            if (CFileData.arrEuipLevelHorse[iHorseIndex,i] != 5)
            {
                return EuEnableUI.enum_ui_horse_select;
            }
        }
        return EuEnableUI.enum_ui_update_horse;
    }

    void SetGamingScence()
    {
        // Line and line-AI sites restart through the linear game scene; every other site type uses
        // the ring scene.
        if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite == EuSiteType.enum_sitetype_line
            || LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite == EuSiteType.enum_sitetype_lineAI)
        {
            ShiftToNextScence.g_euShiftNextScence = EuShiftNextScence.enum_next_scence_game_linear;
        }
        else
        {
            ShiftToNextScence.g_euShiftNextScence = EuShiftNextScence.enum_next_scence_game_ring;
        }
    }

    public override void commonLeaveButton(BaseButton baseObj)
    {
		switch (baseObj.m_iSign)
		{
		case (int)EuGamingUIButtonSign.enum_type_restart: break;
		case (int)EuGamingUIButtonSign.enum_type_next: break;
		case (int)EuGamingUIButtonSign.enum_type_go: break;
		default: break;
		}
    }
}
