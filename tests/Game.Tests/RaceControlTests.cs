/*
 * Loads race scenes through RaceScene and drives them with simulated mouse, key and tilt input
 * through EngineHost, then checks horse speeds, headings, jump counters, AI positions and race
 * state on the live objects. Horse and Ai are read again on each access, so they follow a scene
 * reload such as the restart in the last test. Most tests begin with LoadRacing, which must return
 * true before any input is sent, and then run about a second so the horse is moving before it is
 * pushed, braked, steered or made to jump.
 */
using UnityEngine;
using Xunit;

// Enter a race, skip the intro, choose the control type, the gate, push, brake, steer, jump;
// and the AI horses and the ranking.
public class RaceControlTests : GameTest
{
	/// <summary>
	/// The player's horse logic, reached through the player's singleton rather than through
	/// GameLogic.
	/// </summary>
	static CHorse Horse { get { return CPlayer.m_oInstance.m_objHorse; } }
	static GameObject[] Ai { get { return GameLogic.instance.m_InstanHorse.m_arrAiHorseGb; } }
	/// <summary>
	/// Lane x positions, 2.8 apart from 115.4 to 129.4; 121.0 (index 2) is also the x of the
	/// player's start and of Finish.
	/// </summary>
	static float[] Lanes = { 115.4f, 118.2f, 121.0f, 123.8f, 126.6f, 129.4f };

	static void Hold(GameObject button, float seconds)
	{
		// The button stays held for the whole run because the mouse is pressed at its centre and
		// not moved.
		EngineHost.MousePosition = EngineHost.ScreenCenter(button);
		EngineHost.MouseDown();
		EngineHost.Run(seconds);
		EngineHost.MouseUp();
		// One frame after the release lets the game see the button come up before the next check.
		EngineHost.Step();
	}

	static void HoldKey(KeyCode key, float seconds)
	{
		EngineHost.KeyDown(key);
		EngineHost.Run(seconds);
		EngineHost.KeyUp(key);
		EngineHost.Step();
	}

	// The pool's items on the first filled row of the level's tool layout (row 12: z -65, one per lane).
	static void AssertFirstRow(string tool)
	{
		// Counts items at exactly z -65 and expects them in pool order from left to right; a
		// seventh match would index past Lanes and throw.
		int lane = 0;
		foreach (Transform t in RaceScene.ToolParent().transform)
			if (t.position.z == -65)
			{
				Assert.Equal(tool + "(Clone)", t.name);
				Assert.Equal(Lanes[lane++], t.position.x, 3);
			}
		Assert.Equal(6, lane);
	}

	// Level index 8 (ring) and 9 (line) have 4 riders; their tool layouts start with a row of six horizontal bars / water at z -65.
	[Theory]
	[InlineData(8, "ObstacleHorizon")]
	[InlineData(9, "ObstacleWater")]
	public void EnterRaceBuildsHorsesAndTrackFromTheLevel(int level, string firstRow)
	{
		RaceScene.Load(level);
		EngineHost.Step();
		// Three AI riders plus the player make four horses.
		Assert.Equal(3, CommonData.m_AiCount);
		Assert.Equal(4, CommonData.m_iHorseCount);
		Assert.Equal(3, Ai.Length);
		for (int i = 0; i < Ai.Length; i++)
		{
			Assert.Same(RaceScene.AiParents[i].transform, Ai[i].transform.parent);
			Assert.Equal(26, Ai[i].layer);
			// AI horses take ids 0 to 2 in order, and the player takes the last id, 3, which is
			// also its slot in m_arrHorse.
			Assert.Equal(i, Ai[i].GetComponent<AiHorse>().m_objHorse.m_oHorseEntity.m_iId);
		}
		Assert.Same(Horse, GameLogic.instance.m_InstanHorse.m_arrHorse[3]);
		Assert.Equal(3, Horse.m_oHorseEntity.m_iId);
		Assert.IsType(RaceScene.IsLine(level) ? typeof(CHorseInLineSite) : typeof(CHorseInRingSite), Horse);
		// Every level puts the player's parent at lane x 121 at the same starting z.
		Assert.Equal(new Vector3(121, 0, -102.7f), RaceScene.PlayerParent.transform.position);

		AssertFirstRow(firstRow);
		AssertNoScriptErrors();
	}

	[Fact]
	public void RaceSceneStartedDirectlyRunsLevelThree()
	{
		// The static reset leaves the level table unloaded, so loading the race scene directly
		// must fill it in and fall back to level index 2.
		Assert.Null(LevelInformation.arrLevel);
		RaceScene.Register();
		EngineHost.LoadScene("GameScence");
		EngineHost.Step();
		Assert.Equal(2, ChooseLevel.m_iLevelNum);
		Assert.Equal(2, CommonData.m_AiCount);
		Assert.Equal(EuMatchSite.enum_ring_site, GameLogic.m_euMatchSite);
		AssertFirstRow("ObstacleSand");
		AssertNoScriptErrors();
	}

	[Fact]
	public void SkipButtonIsGoneOnceTheLastIntroClipPlays()
	{
		RaceScene.Load(RaceScene.RingLevel);
		// The centre is taken while the button is still active, so the later click lands where the
		// button was.
		Vector2 spot = EngineHost.ScreenCenter(RaceScene.SkipButton);
		Assert.True(RaceScene.RunUntil(() => CTPCamera.m_oInstance.sCurPlayAnimationNum == 2));
		EngineHost.Step();
		Assert.False(RaceScene.SkipButton.active);
		EngineHost.Click(spot);
		Assert.False(CTPCamera.m_oInstance.bJumpToStarAnimation);
		Assert.True(RaceScene.RunUntil(RaceScene.Racing));
		// The race starts no earlier than 3 s, so clicking where the hidden button was did not cut
		// the intro short.
		Assert.True(Time.time >= 3f);
		AssertNoScriptErrors();
	}

	[Fact]
	public void ManualControlChosenOnTheFirstRaceIsKept()
	{
		// With the tutorial not done, the race stops in the control-type select state.
		RaceScene.Load(RaceScene.TutorialLevel, tutorialDone: false);
		Assert.True(RaceScene.RunUntil(() => GameLogic.m_euRaceState == EuRaceState.raceWaitControlTypeSelect));
		GameObject chapter = GamingScenceUIMgr.instance.objControlSelectUI;
		Assert.True(RaceScene.Child(chapter, "gravityFlag").active);
		Click(RaceScene.Child(chapter, "manualIcon"));
		Assert.True(RaceScene.Child(chapter, "manualFlag").active);
		Assert.False(RaceScene.Child(chapter, "gravityFlag").active);
		Click(RaceScene.Child(chapter, "ok"));
		EngineHost.Step();
		// The default of 1 makes a stored 0 the only way this check passes.
		Assert.Equal(0, PlayerPrefs.GetInt("isgravity", 1));
		Assert.True(RaceScene.HudButton("left").active);
		Assert.True(RaceScene.HudButton("right").active);

		// Rereading PlayerPrefs as a new run would shows that the manual choice persists.
		RestartCFileData();
		Assert.False(CFileData.bGravity);
		AssertNoScriptErrors();
	}

	[Fact]
	public void GateOpensForEveryHorseThenGoesAway()
	{
		RaceScene.Load(RaceScene.RingLevel);
		Transform door = RaceScene.Child(RaceScene.Gate, "door1").transform;
		// The door's right vector is taken while the gate is still closed, so the later angle
		// measures how far it swung.
		Vector3 closed = door.right;
		Assert.True(RaceScene.RunUntil(RaceScene.Racing));
		Assert.Equal(Time.time, GameLogic.fStartRacingTime, 3);
		foreach (CHorse h in GameLogic.instance.m_InstanHorse.m_arrHorse) Assert.Equal(EuRaceState.racing, h.m_euRaceState);
		EngineHost.Run(1f);
		Assert.True(Vector3.Angle(closed, door.right) > 45);
		Assert.True(CTPCamera.m_oInstance.m_bOpenDoor);

		EngineHost.Run(1.5f);
		// Unity's equality reports a destroyed object as null, which Assert.Null's reference check
		// would not.
		Assert.True(RaceScene.Gate == null);
		Assert.Null(CHorseBars.instance);
		Assert.False(CTPCamera.m_oInstance.m_bOpenDoor);
		Assert.Equal(2, Horse.GetSecondData());
		Assert.True(RaceScene.Racing());
		AssertNoScriptErrors();
	}

	[Fact]
	public void PushButtonAndKeySpeedTheHorseUp()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.RingLevel));
		EngineHost.Run(1f);
		float speed = Horse.m_oHorseEntity.m_fCurSpeed;
		Click(RaceScene.HudButton("push"));
		// One push adds more than 4 to the entity's speed at once; the W key below adds more than
		// 3.
		Assert.True(Horse.m_oHorseEntity.m_fCurSpeed > speed + 4);

		EngineHost.Run(1f);
		speed = Horse.m_oHorseEntity.m_fCurSpeed;
		EngineHost.TapKey(KeyCode.W);
		Assert.True(Horse.m_oHorseEntity.m_fCurSpeed > speed + 3);
		EngineHost.Run(0.5f);
		// Half a second later the horse's own speed is also more than 3 higher, so the boost
		// lasts.
		Assert.True(Horse.m_fCurSpeed > speed + 3);
		AssertNoScriptErrors();
	}

	[Fact]
	public void PushWithinASecondOrInTheAirGivesNothing()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.RingLevel));
		EngineHost.Run(1f);
		Click(RaceScene.HudButton("push"));
		float speed = Horse.m_oHorseEntity.m_fCurSpeed;
		// This second push and the W tap come within a second of the first push, so neither raises
		// the speed.
		Click(RaceScene.HudButton("push"));
		EngineHost.TapKey(KeyCode.W);
		Assert.True(Horse.m_oHorseEntity.m_fCurSpeed <= speed);

		EngineHost.Run(1f);
		EngineHost.TapKey(KeyCode.Space);
		Assert.True(Horse.m_bJump);
		Click(RaceScene.HudButton("push"));
		// Pushing in the air leaves the speed at 12, the same value an AI horse holds mid-jump in
		// the AI test.
		Assert.Equal(12, Horse.m_oHorseEntity.m_fCurSpeed);
		AssertNoScriptErrors();
	}

	[Fact]
	public void BrakeStopsTheHorseWhileHeld()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.RingLevel));
		EngineHost.Run(1f);
		float speed = Horse.m_fCurSpeed;
		Click(RaceScene.HudButton("easy"));
		Assert.True(Horse.m_fCurSpeed <= speed - 3);
		Assert.True(AddSpeedEightSec.bManualDisable);
		// A second press within the second cancels the brake: held, the horse does not stop.
		EngineHost.MousePosition = EngineHost.ScreenCenter(RaceScene.HudButton("easy"));
		EngineHost.MouseDown();
		EngineHost.Run(0.5f);
		Assert.True(Horse.m_fCurSpeed > 1);
		EngineHost.MouseUp();

		// Held, the easy button brakes as S does: stopped within half a second, still to the end of the second.
		foreach (bool key in new bool[] { false, true })
		{
			// Waiting 1.5 s puts each press more than a second after the previous one, so it is
			// not taken as the cancelling second press.
			EngineHost.Run(1.5f);
			if (key) EngineHost.KeyDown(KeyCode.S); else EngineHost.MouseDown();
			EngineHost.Run(0.5f);
			Assert.Equal(0, Horse.m_fCurSpeed);
			float z = RaceScene.Player.transform.position.z;
			EngineHost.Run(0.5f);
			// The z position does not change, so the horse stays stopped while the button or key
			// is held.
			Assert.Equal(z, RaceScene.Player.transform.position.z);
			if (key) EngineHost.KeyUp(KeyCode.S); else EngineHost.MouseUp();
			EngineHost.Run(1f);
			Assert.True(Horse.m_fCurSpeed > 1);
			Assert.True(RaceScene.Player.transform.position.z > z);
		}
		AssertNoScriptErrors();
	}

	[Fact]
	public void ButtonsAndKeysSteerInManualMode()
	{
		PlayerPrefs.SetInt("isgravity", 0);
		// Restarting CFileData turns off bGravity so the manual turn buttons appear.
		RestartCFileData();
		Assert.True(RaceScene.LoadRacing(RaceScene.RingLevel));
		Transform horse = RaceScene.Player.transform;
		Hold(RaceScene.HudButton("left"), 0.5f);
		Assert.True(horse.forward.x < -0.1f);
		float x = horse.forward.x;
		EngineHost.Run(0.5f);
		// After release the heading holds, so steering only acts while the input is down.
		Assert.Equal(x, horse.forward.x, 3);

		HoldKey(KeyCode.D, 1f);
		Assert.True(horse.forward.x > x + 0.1f);
		x = horse.forward.x;
		Hold(RaceScene.HudButton("right"), 0.5f);
		Assert.True(horse.forward.x > x + 0.1f);
		x = horse.forward.x;
		HoldKey(KeyCode.LeftArrow, 0.5f);
		Assert.True(horse.forward.x < x - 0.1f);
		AssertNoScriptErrors();
	}

	[Fact]
	public void TiltSteersAndTheTurnButtonsAreGone()
	{
		// A fresh save has no isgravity key, and tilt control is the default.
		Assert.True(CFileData.bGravity);
		Assert.True(RaceScene.LoadRacing(RaceScene.RingLevel));
		Transform horse = RaceScene.Player.transform;
		GameObject left = RaceScene.HudButton("left");
		Assert.False(left.active);
		Assert.False(RaceScene.HudButton("right").active);
		Hold(left, 0.5f);
		// Holding where the hidden left button sits leaves the heading straight.
		Assert.Equal(0, horse.forward.x, 3);

		EngineHost.Acceleration = new Vector3(-0.4f, 0, 0);
		EngineHost.Run(0.5f);
		Assert.True(horse.forward.x < -0.1f);
		EngineHost.Acceleration = new Vector3(0.4f, 0, 0);
		EngineHost.Run(1f);
		Assert.True(horse.forward.x > 0.1f);
		EngineHost.Acceleration = Vector3.zero;
		// One frame with zero tilt stops the turn before the held heading is measured.
		EngineHost.Step();
		float x = horse.forward.x;
		EngineHost.Run(0.5f);
		Assert.Equal(x, horse.forward.x, 3);
		AssertNoScriptErrors();
	}

	static AnimationState JumpClip(GameObject horse) { return horse.animation["jumpAnim"]; }

	/// <summary>
	/// Waits up to 2 s for the landing, then one frame so the landing is handled before the
	/// counters are read.
	/// </summary>
	static void Land() { Assert.True(RaceScene.RunUntil(() => !Horse.m_bJump, 2f)); EngineHost.Step(); }

	[Fact]
	public void JumpsOverBarsScoreAndAWellTimedOneIsPerfect()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.RingLevel));
		EngineHost.Run(1f);
		EngineHost.TapKey(KeyCode.Space);
		Assert.True(Horse.m_bJump);
		Assert.True(RaceScene.Player.animation.IsPlaying("jumpAnim"));
		RaceScene.Collide(RaceScene.Player, RaceScene.Child(RaceScene.Spawn("ObstacleHorizon", 1f), "JumpTop"));
		Land();
		Assert.Equal(1, Horse.m_iJumpTimesSuccess);
		Assert.Equal(0, Horse.m_iPerfectJumpCount);
		Assert.False(RaceScene.Child(RaceScene.Player, "excellentJump").active);

		EngineHost.Run(0.5f);
		GameObject top = RaceScene.Child(RaceScene.Spawn("ObstacleCross", 3f), "JumpTop");
		EngineHost.TapKey(KeyCode.Space);
		// Touching the top only after the jump clip passes 0.27 of its length is what makes this
		// jump perfect, unlike the first one.
		Assert.True(RaceScene.RunUntil(() => JumpClip(RaceScene.Player).normalizedTime > 0.27f, 1f));
		// Setting stamina to half the maximum just before the touch gives a known base for the
		// bonus check.
		Horse.m_oHorseEntity.m_fCurStamina = Horse.m_oHorseEntity.m_fMaxStamina * 0.5f;
		RaceScene.Collide(RaceScene.Player, top);
		Land();
		Assert.Equal(2, Horse.m_iJumpTimesSuccess);
		Assert.Equal(1, Horse.m_iPerfectJumpCount);
		Assert.True(RaceScene.Child(RaceScene.Player, "excellentJump").active);
		// the perfect jump's stamina bonus, a tenth of the most
		Assert.True(Horse.m_oHorseEntity.m_fCurStamina > Horse.m_oHorseEntity.m_fMaxStamina * 0.55f);
		AssertNoScriptErrors();
	}

	[Fact]
	public void KnockingTheBarDownFailsTheJump()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.RingLevel));
		EngineHost.Run(1f);
		GameObject obstacle = RaceScene.Spawn("ObstacleHorizon", 2f);
		GameObject bar = RaceScene.Child(obstacle, "fence/bar");
		// A 1 s clip keeps the fence's bar animation playing long enough for IsPlaying to see it.
		EngineHost.ClipLengths["bar"] = 1f;
		EngineHost.TapKey(KeyCode.Space);
		RaceScene.Collide(RaceScene.Player, RaceScene.Child(obstacle, "JumpTop"));
		// The bar is collided in both directions so that whichever side handles the hit sees it.
		RaceScene.Collide(bar, RaceScene.Player);
		RaceScene.Collide(RaceScene.Player, bar);
		Assert.True(RaceScene.Child(obstacle, "fence").animation.IsPlaying("bar"));
		Assert.Equal(1, Horse.m_iHitCount);
		// Hitting the bar cuts the speed to 0.3 of the maximum, and the jump is not counted when
		// the horse lands.
		Assert.Equal(Horse.m_oHorseEntity.m_fMaxSpeed * 0.3f, Horse.m_oHorseEntity.m_fCurSpeed, 3);
		Land();
		Assert.Equal(0, Horse.m_iJumpTimesSuccess);
		Assert.Equal(0, Horse.m_iPerfectJumpCount);
		AssertNoScriptErrors();
	}

	[Fact]
	public void SpaceInTheAirDoesNotJumpAgain()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.RingLevel));
		EngineHost.Run(1f);
		EngineHost.TapKey(KeyCode.Space);
		// The second Space 0.2 s into the jump does nothing; right after landing Space is ignored
		// too, and only after 0.3 s on the ground does it jump again.
		EngineHost.Run(0.2f);
		EngineHost.TapKey(KeyCode.Space);
		Land();
		EngineHost.TapKey(KeyCode.Space);
		Assert.False(Horse.m_bJump);
		EngineHost.Run(0.3f);
		EngineHost.TapKey(KeyCode.Space);
		Assert.True(Horse.m_bJump);
		AssertNoScriptErrors();
	}

	// Level index 18 (ring, 5 riders): its layout has a row of vertical bars at z 95.
	[Fact]
	public void AiHorsesRunJumpAndGoRoundVerticalBars()
	{
		RaceScene.Load(18);
		EngineHost.Step();
		float z = Ai[0].transform.position.z;
		Assert.True(RaceScene.RunUntil(() => CTPCamera.m_oInstance.m_bOpenDoor));
		// AI horses do not move until the gate starts opening.
		Assert.Equal(z, Ai[0].transform.position.z, 3);
		EngineHost.Run(1f);
		foreach (GameObject ai in Ai) Assert.True(ai.transform.position.z > z + 5);

		CHorse horse = Ai[0].GetComponent<AiHorse>().m_objHorse;
		GameObject area = RaceScene.Child(RaceScene.Spawn("ObstacleHorizon"), "JumpArea");
		// The same jump area makes the AI horse jump but not the player, who has to press jump.
		RaceScene.Collide(RaceScene.Player, area);
		RaceScene.Collide(Ai[0], area);
		Assert.False(Horse.m_bJump);
		Assert.True(horse.m_bJump);
		EngineHost.Step();
		Assert.True(Ai[0].animation.IsPlaying("jumpAnim"));
		Assert.Equal(12, horse.m_fCurSpeed);
		Assert.True(RaceScene.RunUntil(() => !horse.m_bJump, 2f));

		// an AI heading a little off the straight to the inside turns back to it
		Ai[2].transform.eulerAngles = new Vector3(0, -10, 0);
		EngineHost.Step();
		// An AI turned 10 degrees off the straight is facing straight along z again after a single
		// frame.
		Assert.True(Ai[2].transform.forward.z > 0.999f);

		// Placed in lane x 121, 8 units before the bar row at z 95 and heading straight, the AI
		// must move more than 1 to the side to get past.
		Ai[1].transform.position = new Vector3(121, 0, 87);
		Ai[1].transform.eulerAngles = Vector3.zero;
		Assert.True(RaceScene.RunUntil(() => Ai[1].transform.position.z > 95, 2f));
		Assert.True(Mathf.Abs(Ai[1].transform.position.x - 121) > 1);
		AssertNoScriptErrors();
	}

	// The AI's area checks: an axis-aligned rectangle, as on a straight, and a vertical bar on the straight at x < 0.
	[Fact]
	public void AiAreaChecksHoldOnBothStraights()
	{
		CRect rect = new CRect();
		// An axis-aligned rectangle from x 119.2 to 120.4 and z -3.36 to 6.72; 119.8 lies inside
		// and 125 outside.
		rect.SetValue(new Vector3(119.2f, 0, 6.72f), new Vector3(120.4f, 0, 6.72f), new Vector3(120.4f, 0, -3.36f), new Vector3(119.2f, 0, -3.36f));
		Assert.True(Quar.IsInRect(rect, 119.8f, 0));
		Assert.False(Quar.IsInRect(rect, 125f, 0));

		GameObject bar = new GameObject("vertical");
		bar.transform.position = new Vector3(-121, 0, 0);
		CVerticalBar vertical = bar.AddComponent<CVerticalBar>();
		vertical.Init();
		Transform horse = new GameObject("horse").transform;
		horse.position = new Vector3(-120.5f, 0, 1);
		// Facing -z on the straight at x -121, a horse at x -120.5 gets enum_left and one at x
		// -121.5 gets enum_right.
		horse.eulerAngles = new Vector3(0, 180, 0);
		Assert.Equal(EuOperateDir.enum_left, vertical.GetOperateDir(horse, null, false));
		horse.position = new Vector3(-121.5f, 0, 1);
		Assert.Equal(EuOperateDir.enum_right, vertical.GetOperateDir(horse, null, false));
	}

	[Fact]
	public void RankFollowsTheRunLength()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(1f);
		// Moving the player 30 ahead and running 0.6 s gives the ranking time to update.
		RaceScene.Player.transform.position += new Vector3(0, 0, 30);
		EngineHost.Run(0.6f);
		CHorse[] horses = GameLogic.instance.m_InstanHorse.m_arrHorse;
		Assert.Equal(1, Horse.m_iRank);
		Assert.Equal(1, GameRank.m_iPlayerRank);
		// With three runners the two AI ranks must be 2 and 3, so their sum is 5.
		Assert.Equal(5, horses[0].m_iRank + horses[1].m_iRank);
		// Tied run lengths are skipped because then either order of ranks is allowed.
		if (horses[0].m_fTotalRunLength != horses[1].m_fTotalRunLength)
			Assert.Equal(horses[0].m_fTotalRunLength > horses[1].m_fTotalRunLength, horses[0].m_iRank < horses[1].m_iRank);
		AssertNoScriptErrors();
	}

	// On a line level: the player runs past the length, touches the finish and taps the transition; the race ends.
	static GameObject Finish()
	{
		// Puts the player in lane x 121 at the finish's z before the finish line is touched.
		RaceScene.Player.transform.position = new Vector3(121, 0, RaceScene.Destination.transform.position.z);
		EngineHost.Step();
		RaceScene.Collide(RaceScene.Destination, RaceScene.Player);
		EngineHost.Run(0.5f);
		GameObject end = GamingScenceUIMgr.instance.objEndUI;
		// Half a second after the finish, a click on the end UI's transition touch area sets the
		// race state to raceEnd.
		Click(RaceScene.Child(end, "transition/touch"));
		EngineHost.Step();
		Assert.Equal(EuRaceState.raceEnd, GameLogic.m_euRaceState);
		return end;
	}

	[Fact]
	public void SecondRaceOfARunStillHidesItsItemsAndItsAiStillAvoidsBars()
	{
		Assert.True(RaceScene.LoadRacing(RaceScene.LineLevel));
		EngineHost.Run(0.5f);
		Assert.True(RaceScene.ToolParent().activeSelf);
		GameObject end = Finish();
		Assert.False(RaceScene.ToolParent().activeSelf);
		Click(RaceScene.Child(end, "result/op/restart"));
		EngineHost.Step();
		// Restarting a line level reloads its DirectFarmScence track.
		Assert.Equal("DirectFarmScence", EngineHost.CurrentScene);
		Assert.True(RaceScene.RunUntil(RaceScene.Racing));
		EngineHost.Run(0.5f);

		// an AI that touched a high obstacle heads for the middle of the cross bar ahead (lane 2 of the first row, z -65)
		Ai[0].transform.position = new Vector3(121.8f, 0, -71.5f);
		// A plain object on layer 23 stands for a high obstacle the AI touches.
		RaceScene.Collide(Ai[0], new GameObject("high") { layer = 23 });
		EngineHost.Run(0.1f);
		// After 0.1 s the AI heads toward negative x, back toward lane 2.
		Assert.True(Ai[0].transform.forward.x < -0.05f);

		Finish();
		Assert.False(RaceScene.ToolParent().activeSelf);
		AssertNoScriptErrors();
	}
}
