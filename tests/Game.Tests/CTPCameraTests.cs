/*
 * Drives a race through the RaceScene helpers and the engine clock, then checks the camera's
 * fields and the game's race-state enums. It covers the intro count, the skip button, the wait for
 * a control type, the blur after a push and the one-time speed-up tutorial.
 */
using UnityEngine;
using Xunit;

// The race camera plays the intro, asks for the control type on a first race, and lets CHorseBars start the race.
public class CTPCameraTests : GameTest
{
	static CTPCamera Cam { get { return CTPCamera.m_oInstance; } }

	/// <summary>
	/// Runs once on the ring level and once on the line level.
	/// </summary>
	[Theory]
	[InlineData(RaceScene.RingLevel)]
	[InlineData(RaceScene.LineLevel)]
	public void LaterRacePlaysTheIntroThenOpensTheGate(int level)
	{
		RaceScene.Load(level);
		// After one frame the race still waits: no clip has played and no HUD exists.
		EngineHost.Step();
		Assert.Equal(EuRaceState.raceBefore, GameLogic.m_euRaceState);
		Assert.Equal(0, Cam.sCurPlayAnimationNum);
		Assert.Null(UiPlayerGaming.instance);

		Assert.True(RaceScene.RunUntil(RaceScene.Racing));
		// every intro clip played through, then the HUD and the small map came up and the gate opened
		Assert.Equal(RaceScene.IntroClips.Length, Cam.sCurPlayAnimationNum);
		// Racing cannot begin before every clip has run its full length. For instance, three clips
		// of 2 s each would put the clock at 6 s or more.
		Assert.True(Time.time >= RaceScene.IntroClips.Length * RaceScene.IntroClipLength);
		Assert.NotNull(UiPlayerGaming.instance);
		Assert.NotNull(UiSmallMap.instance);
		Assert.Equal(EuRaceState.racing, CPlayer.m_oInstance.m_objHorse.m_euRaceState);
		Assert.False(RaceScene.SkipButton.active);

		// the camera follows the player horse from behind while it runs
		EngineHost.Run(2f);
		Transform horse = CPlayer.m_oInstance.transform;
		// A positive dot product puts the horse ahead of the camera along the horse's facing, so
		// the camera is behind it, and within 15 units.
		Assert.True(Vector3.Dot(horse.position - Cam.transform.position, horse.forward) > 0);
		Assert.True(Vector3.Distance(horse.position, Cam.transform.position) < 15);
		Assert.True(RaceScene.Racing());
		AssertNoScriptErrors();
	}

	[Fact]
	public void SkipButtonEndsTheIntro()
	{
		RaceScene.Load(RaceScene.RingLevel);
		// A fifth of a second in, fewer than two intro clips have started.
		EngineHost.Run(0.2f);
		Assert.True(Cam.sCurPlayAnimationNum < 2);
		Click(RaceScene.SkipButton);
		Assert.True(Cam.bJumpToStarAnimation);

		Assert.True(RaceScene.RunUntil(RaceScene.Racing, 1f));
		// The race started before even one clip could have finished, so the skip cut the intro
		// short.
		Assert.True(Time.time < RaceScene.IntroClipLength);
		// The player's parent stands at its start position, compared to three decimal places.
		Assert.Equal(-93.2f, RaceScene.PlayerParent.transform.position.z, 3);
		AssertNoScriptErrors();
	}

	[Fact]
	public void FirstRaceWaitsForTheControlTypeThenStarts()
	{
		// Both stay clips last 100 s, so one clip covers the whole wait checked below.
		EngineHost.ClipLengths["stayAnim"] = EngineHost.ClipLengths["stay"] = 100f;
		RaceScene.Load(RaceScene.TutorialLevel, tutorialDone: false);
		Assert.True(RaceScene.RunUntil(() => GameLogic.m_euRaceState == EuRaceState.raceWaitControlTypeSelect));
		GameObject chapter = GamingScenceUIMgr.instance.objControlSelectUI;
		Assert.True(chapter.active);
		Assert.Null(UiPlayerGaming.instance);

		// nothing starts while the player chooses; the horse stands in one stay clip that plays on
		EngineHost.Run(2f);
		Assert.Equal(EuRaceState.raceWaitControlTypeSelect, GameLogic.m_euRaceState);
		Assert.Equal(EuRaceState.raceBefore, CPlayer.m_oInstance.m_objHorse.m_euRaceState);
		Animation horse = CPlayer.m_oInstance.animation;
		// The two clip times together pass 1 s, so the stay clip kept playing through the 2 s
		// wait.
		Assert.True(horse["stayAnim"].time + horse["stay"].time > 1f);

		Click(RaceScene.Child(chapter, "gravityIcon"));
		Assert.True(CFileData.bGravity);
		Click(RaceScene.Child(chapter, "ok"));
		Assert.False(chapter.active);
		Assert.True(Cam.bCompleteControlSelect);
		Assert.Equal(1, PlayerPrefs.GetInt("isgravity", 0));

		Assert.True(RaceScene.RunUntil(RaceScene.Racing, 1f));
		Assert.NotNull(UiSmallMap.instance);
		// 4.1 s after OK the tutorial goes on with its push chapter
		Assert.True(RaceScene.RunUntil(() => GamingScenceUIMgr.instance.objPushChapterUI != null, 5f));
		// The push chapter pauses the race.
		Assert.Equal(EuRaceState.racePause, GameLogic.m_euRaceState);
		AssertNoScriptErrors();
	}

	[Fact]
	public void BlurFollowsThePush()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.RingLevel));
		EngineHost.Run(1f);
		Click(RaceScene.HudButton("push"));
		// Blur turns on at the push and is off again 0.6 s later.
		Assert.True(Cam.bBlur);
		EngineHost.Run(0.6f);
		Assert.False(Cam.bBlur);
		AssertNoScriptErrors();
	}

	[Fact]
	public void FourthLevelTeachesTheSpeedUpItemOnce()
	{
		// One owned item, read back in by RestartCFileData, gives the tutorial something to use.
		PlayerPrefs.SetInt("toolAddSpeedCount", 1);
		RestartCFileData();
		Assert.True(RaceScene.LoadRacing(3));
		Assert.True(RaceScene.RunUntil(() => GameLogic.m_euRaceState == EuRaceState.racePause, 4f));
		Assert.True(GamingScenceUIMgr.instance.objUseAddSpeedToolChapterUI.active);

		Click(RaceScene.HudButton("addSpeed"));
		// Using the item takes the count from 1 to 0 and marks the tutorial as done.
		Assert.Equal(0, PlayerPrefs.GetInt("toolAddSpeedCount", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("useAddSpeedToolTutorial", 0));
		Assert.False(GamingScenceUIMgr.instance.objUseAddSpeedToolChapterUI.active);
		Assert.True(RaceScene.Racing());
		AssertNoScriptErrors();
	}
}
