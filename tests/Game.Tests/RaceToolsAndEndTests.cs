/*
 * Each test seeds saved values, loads a race scene through RaceScene, then moves it with
 * EngineHost steps, clicks, collisions and key taps, and checks race state, horse fields, UI
 * panels and PlayerPrefs. Most tests use the line level, which RaceScene.Load sends to
 * DirectFarmScence; one uses the ring level and one the tutorial level. The helpers here share
 * RaceScene's static roots (Player, Destination, Field), so they only work after a Load has built
 * the scene. Every test ends with AssertNoScriptErrors.
 */
using UnityEngine;
using Xunit;

// Race tools, pick-ups, pause, race store, finish and end screen, tutorial, HUD, line track.
public class RaceToolsAndEndTests : GameTest
{
	/// <summary>
	/// Read anew on each access, so after a restart or reload it returns the horse of whatever
	/// CPlayer.m_oInstance holds at that moment.
	/// </summary>
	static CHorse Horse { get { return CPlayer.m_oInstance.m_objHorse; } }
	static GamingScenceUIMgr Ui { get { return GamingScenceUIMgr.instance; } }

	/// <summary>
	/// Arguments alternate key and int value, e.g. Save("coinCount", 2000); an odd count indexes
	/// past the end and a non-string key or non-int value fails the cast.
	/// </summary>
	static void Save(params object[] keyValues)
	{
		for (int i = 0; i < keyValues.Length; i += 2) PlayerPrefs.SetInt((string)keyValues[i], (int)keyValues[i + 1]);
		// Called once, after every key is written, so all of the seeded values are in PlayerPrefs
		// by then.
		RestartCFileData();
	}

	// A tool from its prefab, as CManagerPool pops it, in front of the player.
	static GameObject Spawn(string tool)
	{
		// Unlike RaceScene.Spawn, this puts the tool 5 units along world z rather than along the
		// player's facing.
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("Tool/" + tool, typeof(GameObject)));
		go.transform.position = RaceScene.Player.transform.position + new Vector3(0, 0, 5);
		// One frame lets the new object's start-up scripts run before the test collides with it.
		EngineHost.Step();
		return go;
	}

	static void MovePlayerTo(float z)
	{
		// Keeps x at 121, the x of the player parent's start, and y at 0, so only the distance
		// along the track changes.
		RaceScene.Player.transform.position = new Vector3(121, 0, z);
		// One frame so the scripts that read the player's position see the new z.
		EngineHost.Step();
	}

	// On a line level: past the length, the player touches the finish; then the tap on the transition shows the result.
	static GameObject FinishAndShowResult()
	{
		MovePlayerTo(RaceScene.Destination.transform.position.z);
		// The destination is the collision target and the player the other object, matching how
		// the finish is touched in the line-track test.
		RaceScene.Collide(RaceScene.Destination, RaceScene.Player);
		// Half a second of frames before reading objEndUI, so the end panel is in place.
		EngineHost.Run(0.5f);
		GameObject end = Ui.objEndUI;
		// The tap hides the transition and leaves its sibling, the result, showing.
		Click(RaceScene.Child(end, "transition/touch"));
		EngineHost.Step();
		return end;
	}

	/// <summary>
	/// Two saved speed tools: the tap spends one (2 to 1) in memory and in PlayerPrefs, and after
	/// half a second the horse runs at its max speed with the life-time text at "7".
	/// </summary>
	[Fact]
	public void SpeedUpToolSpendsOneAndRunsAtTopSpeedForItsTime()
	{
		Save("toolAddSpeedCount", 2);
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(1f);
		Click(RaceScene.HudButton("addSpeed"));
		Assert.Equal(1, CFileData.iToolAddSpeedCount);
		Assert.Equal(1, PlayerPrefs.GetInt("toolAddSpeedCount", -1));
		EngineHost.Run(0.5f);
		Assert.Equal(Horse.m_oHorseEntity.m_fMaxSpeed, Horse.m_fCurSpeed);
		Assert.True(OtherGamingUI.instance.oToolAddSpeedShellUI.activeSelf);
		Assert.Equal("7", OtherGamingUI.instance.textAddSpeedLifeTime.text);

		// while it runs, another tap spends nothing
		Click(RaceScene.HudButton("addSpeed"));
		Assert.Equal(1, CFileData.iToolAddSpeedCount);
		// Eight more seconds puts the total at 8.5 s after the tap, past the shown time of 7, so
		// the effect and its icon are gone.
		EngineHost.Run(8f);
		Assert.False(OtherGamingUI.instance.oToolAddSpeedShellUI.activeSelf);
		Assert.True(Horse.m_fCurSpeed < Horse.m_oHorseEntity.m_fMaxSpeed);
		AssertNoScriptErrors();
	}

	/// <summary>
	/// The shield makes a fence collision cost nothing: no hit, no speed loss and no jump count.
	/// </summary>
	[Fact]
	public void ShieldToolSpendsOneAndLetsTheHorseThroughFences()
	{
		Save("toolShieldCount", 1);
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(1f);
		Click(RaceScene.HudButton("shield"));
		Assert.Equal(0, CFileData.iToolShieldCount);
		Assert.Equal(0, PlayerPrefs.GetInt("toolShieldCount", -1));
		EngineHost.Step();
		Assert.True(RaceScene.Child(RaceScene.Player, "shield").active);

		GameObject bar = RaceScene.Child(Spawn("ObstacleHorizon"), "fence/bar");
		float speed = Horse.m_oHorseEntity.m_fCurSpeed;
		// Both directions are sent so the player's handler and the bar's handler each run.
		RaceScene.Collide(RaceScene.Player, bar);
		RaceScene.Collide(bar, RaceScene.Player);
		Assert.Equal(0, Horse.m_iHitCount);
		Assert.Equal(speed, Horse.m_oHorseEntity.m_fCurSpeed);
		Assert.Equal(0, Horse.iJumpCount);

		// the shield wears off after 8 s
		EngineHost.Run(8f);
		Assert.False(RaceScene.Child(RaceScene.Player, "shield").active);
		// With the shield off, a single fence contact now counts as one hit.
		RaceScene.Collide(RaceScene.Player, RaceScene.Child(Spawn("ObstacleHorizon"), "fence/bar"));
		Assert.Equal(1, Horse.m_iHitCount);
		AssertNoScriptErrors();
	}

	/// <summary>
	/// Three saved tools become two, and the auto-jump timer starts above 11 s.
	/// </summary>
	[Fact]
	public void AutoJumpToolSpendsOneAndJumpsAtTheNextObstacle()
	{
		Save("toolAutoJumpCount", 3);
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(1f);
		Click(RaceScene.HudButton("autoJump"));
		Assert.Equal(2, CFileData.iToolAutoJumpCount);
		Assert.Equal(2, PlayerPrefs.GetInt("toolAutoJumpCount", -1));
		Assert.True(Horse.fAutoJumpTime > 11f);

		GameObject obstacle = Spawn("ObstacleHorizon");
		// The jump area is touched first, then the bar, the order in which the horse meets them on
		// the track.
		RaceScene.Collide(RaceScene.Player, RaceScene.Child(obstacle, "JumpArea"));
		RaceScene.Collide(RaceScene.Child(obstacle, "fence/bar"), RaceScene.Player);
		Assert.True(Horse.m_bJump);
		EngineHost.Step();
		Assert.True(RaceScene.Player.animation.IsPlaying("jumpAnim"));
		// One frame later the jump clip is playing and the jump count has not gone negative.
		Assert.False(Horse.iJumpCount < 0);
		AssertNoScriptErrors();
	}

	/// <summary>
	/// With no tool saved, the tap opens the race store and pauses instead of spending; the count
	/// stays 0 and the timer is not started.
	/// </summary>
	[Fact]
	public void ToolWithNoneLeftOpensTheRaceStoreInstead()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(1f);
		Click(RaceScene.HudButton("autoJump"));
		EngineHost.Step();
		Assert.Equal(EuRaceState.racePause, GameLogic.m_euRaceState);
		Assert.True(Ui.objStoreInGamingUI.active);
		Assert.Equal("OWN: 0", RaceScene.Child(Ui.objStoreInGamingUI, "autoJumpCount").guiText.text);
		Assert.Equal(0, CFileData.iToolAutoJumpCount);
		Assert.True(Horse.fAutoJumpTime < 0);

		float z = RaceScene.Player.transform.position.z;
		// A second of paused frames leaves the player's z unchanged.
		EngineHost.Run(1f);
		Assert.Equal(z, RaceScene.Player.transform.position.z);

		Click(RaceScene.Child(Ui.objStoreInGamingUI, "op/cancel"));
		Assert.True(RaceScene.Racing());
		// Cancel resumes the race and the store reference then reads null.
		Assert.Null(Ui.objStoreInGamingUI);
		AssertNoScriptErrors();
	}

	/// <summary>
	/// A coin gives one coin and hides; each of the four tools taken at once gives its effect; a
	/// power item adds stamina.
	/// </summary>
	[Fact]
	public void PickUpsGiveCoinsAndTheirEffects()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(1f);
		GameObject coin = Spawn("addCoin");
		RaceScene.Collide(coin, RaceScene.Player);
		EngineHost.Step();
		Assert.Equal(1, Horse.m_iCoinCount);
		Assert.False(coin.renderer.enabled);
		// while it is hidden, touching it again gives nothing
		RaceScene.Collide(coin, RaceScene.Player);
		EngineHost.Step();
		Assert.Equal(1, Horse.m_iCoinCount);

		foreach (string tool in new[] { "addSpeed", "shield", "autoJump", "magnet" })
			RaceScene.Collide(Spawn(tool), RaceScene.Player);
		EngineHost.Run(0.5f);
		Assert.Equal(Horse.m_oHorseEntity.m_fMaxSpeed, Horse.m_fCurSpeed);
		Assert.Equal(1, Horse.m_iHitAriseSpeedToolTimes);
		Assert.True(Horse.fShieldTime > 7f);
		Assert.True(RaceScene.Child(RaceScene.Player, "shield").active);
		Assert.True(Horse.fAutoJumpTime > 11f);
		Assert.True(CPlayer.fMagnetTime > 10f);
		Assert.True(OtherGamingUI.instance.oMagnetIconUI.activeSelf);

		// Stamina is set on both the horse and its entity so the gain is measured from 10.
		Horse.m_fCurStamina = Horse.m_oHorseEntity.m_fCurStamina = 10f;
		RaceScene.Collide(Spawn("addPower"), RaceScene.Player);
		EngineHost.Step();
		// Half the max stamina is expected, less 1 for what the frame uses: with a max of 100 the
		// check needs at least 59.
		Assert.True(Horse.m_fCurStamina >= 10f + Horse.m_oHorseEntity.m_fMaxStamina * 0.5f - 1f);

		// a taken coin comes back 2 s later
		EngineHost.Run(2f);
		Assert.True(coin.renderer.enabled);

		// an item without the optional cover effect
		new GameObject("addPower").AddComponent<CStaminaIncrease>();
		EngineHost.Step();
		AssertNoScriptErrors();
	}

	/// <summary>
	/// Pausing stops movement and hides the HUD and small map; gravity control is saved as 1 under
	/// "isgravity".
	/// </summary>
	[Fact]
	public void PauseStopsTheRaceAndChangesControlsUntilResume()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(1f);
		Click(RaceScene.HudButton("pause"));
		GameObject pause = UiPause.instance.gameObject;
		Assert.Equal(EuRaceState.racePause, GameLogic.m_euRaceState);
		Assert.True(pause.active);
		Assert.False(Ui.objGamingUI.active);
		Assert.False(Ui.objSmallMapUI.active);
		float z = RaceScene.Player.transform.position.z;
		EngineHost.Run(1f);
		Assert.Equal(z, RaceScene.Player.transform.position.z);

		Click(RaceScene.Child(pause, "op/gravity"));
		Assert.True(CFileData.bGravity);
		Assert.Equal(1, PlayerPrefs.GetInt("isgravity", -1));
		EngineHost.Step();
		Assert.True(RaceScene.Child(pause, "gravityFlag").active);
		Assert.False(RaceScene.Child(pause, "manualFlag").active);

		// the sensitivity bar follows the finger: three quarters along the bar
		Rect bar = RaceScene.Child(pause, "op/sensitive").guiTexture.GetScreenRect();
		Vector2 point = new Vector2(bar.x + bar.width * 0.75f, bar.y + bar.height / 2);
		EngineHost.Touches.Add(new Touch(point, TouchPhase.Moved));
		EngineHost.Click(point);
		EngineHost.Touches.Clear();
		Assert.Equal(0.75f, CFileData.sens_width, 3);
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("width", 0f), 3);

		Click(RaceScene.Child(pause, "op/resume"));
		EngineHost.Step();
		Assert.True(RaceScene.Racing());
		Assert.False(pause.active);
		Assert.True(Ui.objGamingUI.active);
		Assert.True(Ui.objSmallMapUI.active);
		// After resuming under gravity control the left turn button is inactive.
		Assert.False(RaceScene.HudButton("left").active);
		EngineHost.Run(1f);
		// One second of racing moves the player more than 5 units forward, which shows the pause
		// is over.
		Assert.True(RaceScene.Player.transform.position.z > z + 5);
		AssertNoScriptErrors();
	}

	/// <summary>
	/// StartScence is registered with an empty loader so quit has a scene to land on.
	/// </summary>
	[Fact]
	public void RestartAndQuitFromPauseGoThroughTheShiftScene()
	{
		EngineHost.RegisterScene("StartScence", () => { });
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.TapKey(KeyCode.Escape);
		Assert.Equal(EuRaceState.racePause, GameLogic.m_euRaceState);
		Click(RaceScene.Child(UiPause.instance.gameObject, "op/restart"));
		// Restart goes through ShiftScence first, and one frame later reaches the race scene
		// again.
		Assert.Equal("ShiftScence", EngineHost.CurrentScene);
		EngineHost.Step();
		Assert.Equal("DirectFarmScence", EngineHost.CurrentScene);
		Assert.True(RaceScene.RunUntil(RaceScene.Racing));
		// A run length under 100 shows the new race starts from the beginning.
		Assert.True(Horse.m_fTotalRunLength < 100);

		EngineHost.TapKey(KeyCode.Escape);
		Click(RaceScene.Child(UiPause.instance.gameObject, "op/quit"));
		EngineHost.Step();
		Assert.Equal("StartScence", EngineHost.CurrentScene);
		Assert.Equal(EuEnableUI.enum_ui_level, EnterStableOfCamera.g_euActiveCurUi);
		Assert.True(UiMain.bResetDataOfCameraAndDoor);
		AssertNoScriptErrors();
	}

	/// <summary>
	/// With 2000 coins the shield costs 1250, leaving 750, and the store's count text shows the one
	/// bought.
	/// </summary>
	[Fact]
	public void RaceStoreSellsAToolForCoins()
	{
		Save("coinCount", 2000);
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(1f);
		Click(RaceScene.HudButton("shield"));
		GameObject store = Ui.objStoreInGamingUI;
		Click(RaceScene.Child(store, "op/toolShield"));
		Assert.True(Ui.objBuyToolConfirmUI.active);
		Click(RaceScene.Child(Ui.objBuyToolConfirmUI, "OK"));
		Assert.False(Ui.objBuyToolConfirmUI.active);
		Assert.Equal(2000 - 1250, CFileData.coinCount);
		Assert.Equal(750, PlayerPrefs.GetInt("coinCount", -1));
		Assert.Equal(1, CFileData.iToolShieldCount);
		Assert.Equal(1, PlayerPrefs.GetInt("toolShieldCount", -1));
		Assert.Equal("OWN: 1", RaceScene.Child(store, "shieldCount").guiText.text);

		// Back closes the store and the race goes on (it does not open the pause panel)
		EngineHost.TapKey(KeyCode.Escape);
		Assert.True(RaceScene.Racing());
		Assert.Null(Ui.objStoreInGamingUI);
		Assert.False(UiPause.instance.gameObject.active);
		// The bought shield is then spent by the HUD button, and its timer starts above 7 s.
		Click(RaceScene.HudButton("shield"));
		Assert.Equal(0, CFileData.iToolShieldCount);
		Assert.True(Horse.fShieldTime > 7f);
		AssertNoScriptErrors();
	}

	/// <summary>
	/// 700 coins is below the speed tool's price: only the tip shows, no confirm panel, and nothing
	/// is spent.
	/// </summary>
	[Fact]
	public void RaceStoreRefusesWithoutEnoughCoins()
	{
		Save("coinCount", 700);
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(1f);
		Click(RaceScene.HudButton("addSpeed"));
		GameObject store = Ui.objStoreInGamingUI;
		Click(RaceScene.Child(store, "op/toolAddSpeed"));
		Assert.Equal("you need more golds !", RaceScene.Child(store, "coinLessTip").guiText.text);
		Assert.Null(Ui.objBuyToolConfirmUI);
		Assert.Equal(700, CFileData.coinCount);
		Assert.Equal(0, CFileData.iToolAddSpeedCount);
		// The tip is cleared once 2.1 s have passed.
		EngineHost.Run(2.1f);
		Assert.Equal("", RaceScene.Child(store, "coinLessTip").guiText.text);
		AssertNoScriptErrors();
	}

	/// <summary>
	/// Seeded with one earlier level won and one star; the coin picked up adds 1 and the win adds
	/// 350, so 100 + 1 + 350 = 451.
	/// </summary>
	[Theory]
	[InlineData("next", "StartScence")]
	[InlineData("restart", "DirectFarmScence")]
	[InlineData("go", "StartScence")]
	public void FinishSavesStarsCoinsAndTheNextLevelThenTheEndScreenMovesOn(string button, string scene)
	{
		EngineHost.RegisterScene("StartScence", () => { });
		Save("manLevelNum", 2, "levelNum0", 1, "starCount", 1, "coinCount", 100);
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(1f);
		RaceScene.Collide(Spawn("addCoin"), RaceScene.Player);
		GameObject end = FinishAndShowResult();
		Assert.Equal(EuRaceState.raceEnd, GameLogic.m_euRaceState);
		Assert.Equal(1, Horse.m_iRank);
		Assert.False(RaceScene.Child(end, "transition").active);
		Assert.True(RaceScene.Child(end, "result").active);

		// level 2 tasks: full race (120) met, 3 jump bars (170) not, top 3 (230) met: two stars
		EngineHost.Run(4f);
		Assert.True(RaceScene.Child(end, "result/show/star1").active);
		Assert.True(RaceScene.Child(end, "result/show/star2").active);
		Assert.False(RaceScene.Child(end, "result/show/star3").active);
		Assert.True(RaceScene.Child(end, "result/show/win").active);
		Assert.Equal(" 350", RaceScene.Child(end, "result/show/textresult").guiText.text);
		Assert.Equal(100 + 1 + 350, CFileData.coinCount);
		Assert.Equal(451, PlayerPrefs.GetInt("coinCount", -1));
		// Level 2's two stars are saved under "levelNum1", the star total goes 1 + 2 = 3, and
		// manLevelNum moves from 2 to 3.
		Assert.Equal(2, PlayerPrefs.GetInt("levelNum1", -1));
		Assert.Equal(3, PlayerPrefs.GetInt("starCount", -1));
		Assert.Equal(3, PlayerPrefs.GetInt("manLevelNum", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("firstWonReward1", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("todayCollectCoin", -1));

		// Each end button passes through ShiftScence: next and go land on the start scene, restart
		// on the line race.
		Click(RaceScene.Child(end, "result/op/" + button));
		Assert.Equal("ShiftScence", EngineHost.CurrentScene);
		EngineHost.Step();
		Assert.Equal(scene, EngineHost.CurrentScene);
		if (scene == "StartScence") Assert.Equal(EuEnableUI.enum_ui_level, EnterStableOfCamera.g_euActiveCurUi);
		AssertNoScriptErrors();
	}

	/// <summary>
	/// Level 2 already holds 3 stars, so the two-star finish leaves levelNum1 at 3, starCount at 4
	/// and manLevelNum at 3, and gives no first-win reward; the 350 coins are still added (100 +
	/// 350).
	/// </summary>
	[Fact]
	public void FinishWithFewerStarsKeepsTheBestResult()
	{
		Save("manLevelNum", 3, "levelNum0", 1, "levelNum1", 3, "starCount", 4, "coinCount", 100);
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(1f);
		FinishAndShowResult();
		Assert.Equal(100 + 350, CFileData.coinCount);
		Assert.Equal(3, PlayerPrefs.GetInt("levelNum1", -1));
		Assert.Equal(4, PlayerPrefs.GetInt("starCount", -1));
		Assert.Equal(3, PlayerPrefs.GetInt("manLevelNum", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("firstWonReward1", 0));
		AssertNoScriptErrors();
	}

	/// <summary>
	/// Loaded with the base tutorial not saved as done, so the race first waits for a control
	/// choice; manual is chosen.
	/// </summary>
	[Fact]
	public void FirstRaceTutorialWalksThroughItsChapters()
	{
		RaceScene.Load(RaceScene.TutorialLevel, tutorialDone: false);
		Assert.True(RaceScene.RunUntil(() => GameLogic.m_euRaceState == EuRaceState.raceWaitControlTypeSelect));
		Click(RaceScene.Child(Ui.objControlSelectUI, "manualIcon"));
		Click(RaceScene.Child(Ui.objControlSelectUI, "ok"));
		CTutorialBaseOperation tutorial = CTutorialBaseOperation.instance;

		// push: the race waits for the push button; Back does not pause over the chapter
		Assert.True(RaceScene.RunUntil(() => Ui.objPushChapterUI != null && Ui.objPushChapterUI.active, 6f));
		Assert.Equal(EuRaceState.racePause, GameLogic.m_euRaceState);
		EngineHost.TapKey(KeyCode.Escape);
		Assert.False(UiPause.instance.gameObject.active);
		Click(RaceScene.HudButton("push"));
		Assert.False(Ui.objPushChapterUI.active);
		Assert.True(RaceScene.Racing());

		// jump, three times: each jump area pauses the race until the player swipes
		for (int i = 0; i < 3; i++)
		{
			EngineHost.Run(1.5f);
			Assert.True(tutorial.IsDealCurUI(EuCurActiveUI.enum_cur_active_ui_jump));
			// A bare object on layer 17, the layer the prefabs give JumpArea, stands in for the
			// track's jump area.
			RaceScene.Collide(RaceScene.Player, new GameObject("JumpArea") { layer = 17 });
			Assert.True(Ui.objJumpChapterUI.active);
			Assert.Equal(EuRaceState.racePause, GameLogic.m_euRaceState);
			// The mouse goes down at y 100 and up at y 200, one frame each, which is the upward
			// swipe that ends the chapter.
			EngineHost.MousePosition = new Vector3(400, 100, 0);
			EngineHost.MouseDown();
			EngineHost.Step();
			EngineHost.MousePosition = new Vector3(400, 200, 0);
			EngineHost.MouseUp();
			EngineHost.Step();
			Assert.False(Ui.objJumpChapterUI.active);
			Assert.True(RaceScene.Racing());
		}

		// turn: past z 130 the race waits for a turn button
		Assert.True(tutorial.IsDealCurUI(EuCurActiveUI.enum_cur_active_ui_rotate));
		Assert.True(RaceScene.RunUntil(() => Ui.objRotateManualChapterUI != null && Ui.objRotateManualChapterUI.active, 30f));
		Assert.Equal(EuRaceState.racePause, GameLogic.m_euRaceState);
		Click(RaceScene.HudButton("left"));
		Assert.False(Ui.objRotateManualChapterUI.active);
		Assert.True(RaceScene.Racing());

		// 5 s later the presentation; a tap closes it
		Assert.True(RaceScene.RunUntil(() => Ui.objGamePresentationChapterUI != null && Ui.objGamePresentationChapterUI.active, 6f));
		Assert.Equal(EuRaceState.racePause, GameLogic.m_euRaceState);
		Click(RaceScene.Child(Ui.objGamePresentationChapterUI, "blackBackground"));
		Assert.False(Ui.objGamePresentationChapterUI.active);
		Assert.True(RaceScene.Racing());
		AssertNoScriptErrors();
	}

	/// <summary>
	/// Three saved speed tools show as "3", while no saved shields show "+".
	/// </summary>
	[Fact]
	public void HudSmallMapAndWrongWayWarningFollowTheRace()
	{
		Save("toolAddSpeedCount", 3);
		Assert.True(RaceScene.LoadRacing(RaceScene.RingLevel));
		EngineHost.Run(3f);
		GameObject show = RaceScene.Child(Ui.objGamingUI, "UigamingShow");
		Assert.Equal("3", RaceScene.Child(show, "AddSdCount").guiText.text);
		Assert.Equal("+", RaceScene.Child(show, "shieldCount").guiText.text);
		// The speed text is the speed times 7, truncated, then the stamina on a new line.
		Assert.Equal((int)(Horse.m_fCurSpeed * 7f) + "\n" + (int)Horse.m_fCurStamina, RaceScene.Child(show, "speed").guiText.text);
		Assert.Contains(LevelInformation.GetTaskOne(RaceScene.RingLevel), RaceScene.Child(show, "TextTask1").guiText.text);
		Assert.True(RaceScene.Child(show, "speedvalue").guiTexture.pixelInset.width > 0);

		// one marker per horse; the player's moves right with its run length
		Transform map = UiSmallMap.instance.transform;
		// The map's transform count minus two equals the horse count.
		Assert.Equal(CommonData.m_iHorseCount, map.GetComponentsInChildren<Transform>().Length - 2);
		Assert.True(Horse.m_fTotalRunLength > 0);
		// The marker's x is 0.2 plus run length times 0.6 over 1200: a run of 600 gives 0.5,
		// checked to two decimals.
		Assert.Equal(0.2f + Horse.m_fTotalRunLength * 0.6f / 1200, RaceScene.Child(map.gameObject, "player").transform.localPosition.x, 2);

		// Turning the player round shows the wrong-way warning; facing forward again removes it.
		RaceScene.Player.transform.eulerAngles = new Vector3(0, 180, 0);
		EngineHost.Step();
		Assert.True(Ui.objWrongDirectionUI.active);
		RaceScene.Player.transform.eulerAngles = Vector3.zero;
		EngineHost.Step();
		Assert.Null(Ui.objWrongDirectionUI);
		AssertNoScriptErrors();
	}

	[Fact]
	public void LineTrackScrollsTheSceneryAndFinishesAtItsLength()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		// The line level's destination sits at z 909.
		Assert.Equal(1000 - 91, RaceScene.Destination.transform.position.z);
		EngineHost.Run(1f);
		// a run length past 300 sends the items already passed back to the pool
		MovePlayerTo(210);
		EngineHost.Step();
		// After the jump to 210, no item stays active behind z 207.
		foreach (Transform t in RaceScene.ToolParent().transform) Assert.False(t.gameObject.active && t.position.z < 207);
		MovePlayerTo(600);
		// At z 600 the run length reads 693, and the farm pieces, sky and road sign have been
		// moved to the z values below.
		Assert.Equal(693, Horse.m_fTotalRunLength);
		Assert.Equal(420, RaceScene.Child(RaceScene.Field, "farm2").transform.position.z);
		Assert.Equal(680, RaceScene.Child(RaceScene.Field, "farm3").transform.position.z);
		Assert.Equal(620, RaceScene.Child(RaceScene.Field, "Sky").transform.position.z);
		Assert.Equal(900, RaceScene.Child(RaceScene.Field, "roadSign").transform.position.z);
		Assert.Equal("S06_1000", RaceScene.Child(RaceScene.Field, "roadSign").renderer.material.mainTexture.name);

		// touching the line before the full length does not finish
		RaceScene.Collide(RaceScene.Destination, RaceScene.Player);
		// The state stays racing because the run length is still short of the track's length.
		Assert.Equal(EuRaceState.racing, Horse.m_euRaceState);

		// within 100 of the end the finish line shows
		GameObject line = RaceScene.Child(RaceScene.Destination, "FinishLine");
		Assert.False(line.active);
		MovePlayerTo(850);
		EngineHost.Run(0.6f);
		Assert.True(line.active);
		Assert.True(RaceScene.Child(RaceScene.Destination, "FinishFlag").active);

		// At z 909 the player is at the destination, so the same touch now ends the race and one
		// frame later the end panel shows.
		MovePlayerTo(909);
		RaceScene.Collide(RaceScene.Destination, RaceScene.Player);
		Assert.Equal(EuRaceState.raceEnd, Horse.m_euRaceState);
		EngineHost.Step();
		Assert.True(Ui.objEndUI.active);
		AssertNoScriptErrors();
	}
}
