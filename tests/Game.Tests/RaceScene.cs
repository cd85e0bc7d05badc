using System;
using System.Reflection;
using UnityEngine;

// The race scenes, GameScence (ring) and DirectFarmScence (line), as their scene files would load them: the root scripts with
// their wired fields, in an order free of start-up hazards, and the prefabs and panels the race loads
// from Resources.
//
// Objects are written as specs: "name" then markers: @ button (GUITexture at its own screen spot), # GUITexture, $ GUIText,
// ~ AudioSource, ! Renderer, % Animation, =N layer, +Type component. "a/b" makes b under a. In a list of specs, "x:" makes the
// following specs children of x (":" alone goes back to the root). Fields are wired by "Type[:path] field=path field=p1,p2".
public static class RaceScene
{
	public const int RingLevel = 2, LineLevel = 1, TutorialLevel = 0;
	public static readonly string[] IntroClips = { "BeginAnimation1", "BeginAnimation2", "BeginAnimation3" };
	public const float IntroClipLength = 1f, JumpClipLength = 1f;

	// roots of the loaded race scene
	public static GameObject Logic, PlayerParent, Player, Gate, UIRoot, Destination, Field, MainCamera, SkipButton;
	public static GameObject[] AiParents;

	static int buttonSlot;

	// prefabs and panels: Resources path, root spec, children, wiring
	static readonly string[][] assets =
	{
		new[] { "horseAiLatest", "=26%~+HourseMaterial+AiHorse+CHorseAnimation+CheckHorseInView", "horse! person! smoke!+ParticleSystem shadow!",
			"HourseMaterial horseMaterial=horse personMaterial=person; CHorseAnimation aiHorse=. tsSmoke=smoke tsShadow=shadow; CheckHorseInView m_oAiHorse=." },
		new[] { "Tool/ObstacleHorizon", "+CHorizonBar", "ObstacleLeft ObstacleRight JumpArea=17 JumpTop=13 fence%/bar=16+AddForceToBarByCollision", "" },
		new[] { "Tool/ObstacleVertical", "+CVerticalBar", "ObstacleLeft ObstacleRight JumpArea=17 JumpTop=13 fence%/bar=16+AddForceToBarByCollision", "" },
		new[] { "Tool/ObstacleCross", "+CCrossBar", "ObstacleLeft ObstacleRight JumpArea=17 JumpTop=13 cross%/crossBar=16+AddForceToCrossBarByCollision", "" },
		new[] { "Tool/ObstacleLongFence", "+CLongFence", "ObstacleLeft ObstacleRight JumpArea=17 JumpTop=13 fence%/bar=16+AddForceToBarByCollision", "" },
		new[] { "Tool/ObstacleWater", "=24+CWater", "ObstacleLeft ObstacleRight JumpArea=17", "" },
		new[] { "Tool/ObstacleSand", "=25+CSand", "ObstacleLeft ObstacleRight JumpArea=17", "" },
		new[] { "Tool/ObstacleLongWater", "=24!+CWater", "JumpArea=17", "" },
		new[] { "Tool/ObstacleWoodWall", "", "ObstacleLeft ObstacleRight WoodWall=11%!+CWoodWall/AvoidFlag=23", "" },
		new[] { "Tool/addCoin", "!+CCoin", "", "" },
		new[] { "Tool/addPower", "!+CStaminaIncrease", "yuandun", "" },
		new[] { "Tool/addSpeed", "!+CSpeedIncrease", "yuandun", "" },
		new[] { "Tool/shield", "!+CShield", "yuandun", "" },
		new[] { "Tool/autoJump", "!+CAutoJump", "yuandun", "" },
		new[] { "Tool/magnet", "!+CMagnet", "yuandun", "" },
		new[] { "UI/TouchArea", "", "slideTop# slideBottom#", "" },
		new[] { "UI/GamingUI", "+UiPlayerGaming",
			"UigamingOp: push@ easy@ skill@ pause@ left@ right@ shield@ autoJump@ addSpeed@ " +
			"UigamingShow: speedvalue# staminavalue# value# speed$ TextTask1$ AddSdCount$ shieldCount$ autoJumpCount$", "" },
		new[] { "UI/PauseUI", "+UiPause", "op: resume@ restart@ quit@ manual@ gravity@ sensitive@ : manualFlag gravityFlag sensitiveBar# sensitivePoint",
			"UiPause objPauseOp=op oManualFlag=manualFlag oGravityFlag=gravityFlag oCurSenstiveBar=sensitiveBar oCurSensitivePoint=sensitivePoint" },
		// the transition hides itself when touched, so the result is its sibling
		new[] { "UI/EndUI", "", "transition+UiTransitionOfEnd transition/touch@ result+UiEnd result/op: quit@ restart@ next@ go@ result/show: textworkone$~ " +
			"textrewardone$ textworktwo$~ textrewardtwo$ textworkthree$~ textrewardthree$ textresult$ win failed star1 star2 star3 coin1 coin2 coin3",
			"UiTransitionOfEnd:transition objGamingUI=../result gameEndUIObj=../result; UiEnd:result uiEndOp=op uiEndShow=show " +
			"arrStar=show/star1,show/star2,show/star3 arrCoinFlag=show/coin1,show/coin2,show/coin3" },
		new[] { "UI/StoreInGamingUI", "+StoreInGamingUI", "op: toolAddSpeed@ toolShield@ toolAutoJump@ cancel@ : addSpeedCount$ shieldCount$ autoJumpCount$ coinLessTip$",
			"StoreInGamingUI objOpParent=op textOfAddSpeedCount=addSpeedCount textOfShieldCount=shieldCount textOfAutoJumpCount=autoJumpCount textCoinLessTip=coinLessTip" },
		new[] { "UI/otherGamingUI", "+OtherGamingUI", "magnetIcon toolAddSpeed/textLife$ toolAutoJump/textLife$ toolShield/textLife$", "" },
		new[] { "UI/SmallMapUI", "+UiSmallMap", "player vectoryflag", "" },
		new[] { "aiHorseInMap", "", "", "" },
		new[] { "UI/RewardConfirmUI", "+RewardConfirmUI", "OK@ textOK$ title$ reward$", "RewardConfirmUI textTitle=title textReward=reward" },
		new[] { "UI/BuyToolConfirmUI", "+BuyToolConfirmUI", "OK@ textOK$ cancel@ title$ reward$", "BuyToolConfirmUI textTitle=title textReward=reward" },
		new[] { "UI/TutorialUI", "+CTutorialBaseOperation", "RingEffect: particleRing cameraTutorial+Camera textRemark$", "" },
		new[] { "TutorialUI/ControlSelectChapter", "+ControlSelectUI", "gravityIcon@ manualIcon@ gravityFlag manualFlag ok@", "" },
		new[] { "TutorialUI/PushChapter", "", "", "" },
		new[] { "TutorialUI/JumpChapter", "", "JumpFlag", "" },
		new[] { "TutorialUI/RotateManualChapter", "", "", "" },
		new[] { "TutorialUI/RotateGravityChapter", "", "", "" },
		new[] { "TutorialUI/GamePresentationChapter", "+EndGamePresentation", "blackBackground@", "" },
		new[] { "TutorialUI/UseAddSpeedToolChapter", "", "", "" },
	};

	// Registers the race scenes (and the shift scene between scenes) as the engine's scene loaders.
	public static void Register()
	{
		EngineHost.RegisterScene("GameScence", () => Build(false));
		EngineHost.RegisterScene("DirectFarmScence", () => Build(true));
		EngineHost.RegisterScene("ShiftScence", () => new GameObject("ShiftScence").AddComponent<ShiftToNextScence>());
	}

	public static bool IsLine(int level)
	{
		if (LevelInformation.arrLevel == null) LevelInformation.Init();
		EuSiteType site = LevelInformation.arrLevel[level].euSite;
		return site == EuSiteType.enum_sitetype_line || site == EuSiteType.enum_sitetype_lineAI;
	}

	// Loads the race scene of a level (index into LevelTaskInfo) as the menu would; tutorialDone saves the base tutorial as done first.
	public static void Load(int level, bool tutorialDone = true)
	{
		Register();
		if (tutorialDone) CFileData.SaveCompleteBaseOperationTutorial();
		ChooseLevel.m_iLevelNum = level;
		EngineHost.LoadScene(IsLine(level) ? "DirectFarmScence" : "GameScence");
	}

	// Runs frames until the condition holds (true) or the time is up (false).
	public static bool RunUntil(Func<bool> condition, float seconds = 20f)
	{
		for (float end = Time.time + seconds; Time.time < end; EngineHost.Step())
			if (condition()) return true;
		return condition();
	}

	public static bool Racing() { return GameLogic.m_euRaceState == EuRaceState.racing; }

	// A later race (tutorial done) through the whole intro to the open gate.
	public static bool LoadRacing(int level)
	{
		Load(level);
		return RunUntil(Racing);
	}

	public static void Collide(GameObject target, GameObject other)
	{
		EngineHost.CollisionEnter(target, other, other.transform.position);
	}

	// A child of a panel or root by path ("UigamingOp/push"), inactive ones too.
	public static GameObject Child(GameObject root, string path)
	{
		Transform t = root.transform.Find(path);
		return t == null ? null : t.gameObject;
	}

	public static GameObject HudButton(string name) { return Child(UiPlayerGaming.instance.gameObject, "UigamingOp/" + name); }

	// The parent of the items CManagerPool placed on the track from the level's tool layout (its "toolParent").
	public static GameObject ToolParent()
	{
		return (GameObject)typeof(CManagerPool).GetField("oToolParent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CManagerPool.instance);
	}

	// A tool from its prefab, as the pool pops it, the given distance ahead of the player (same lane).
	public static GameObject Spawn(string tool, float ahead = 5f)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Tool/" + tool, typeof(GameObject)));
		go.transform.position = Player.transform.position + Player.transform.forward * ahead;
		EngineHost.Step();
		return go;
	}

	static void Build(bool line)
	{
		buttonSlot = 0;
		foreach (string[] a in assets)
		{
			string[] spec = a;
			EngineHost.MakeAsset(spec[0], root => { Apply(root, spec[1]); Kids(root, spec[2]); Wire(root, spec[3]); Arms(root); });
		}
		EngineHost.ClipLengths["jumpAnim"] = JumpClipLength;
		foreach (string clip in IntroClips) EngineHost.ClipLengths[clip] = IntroClipLength;

		// GameLogic wakes and starts first: CPlayer.Awake reads the horse count, MatchDestination.Start the tool positions
		Logic = Root("GameLogic~+GameLogic", Vector3.zero);
		PlayerParent = Root("PlayerHorseParent%+CSetPlayerPos+CBeginAnimationOfPlayer", new Vector3(121, 0, -102.7f));
		Kids(PlayerParent, "playerHorse=21%~!+CPlayer+CHorseAnimation playerHorse: snow excellentJump%+PerfectJump excellentJump/add10 shield " +
			"speedLines/speedLine!+speedLine smoke!+ParticleSystem shadow! forward origin");
		Player = Child(PlayerParent, "playerHorse");
		Wire(PlayerParent, "CPlayer:playerHorse objSnow=snow renderHorse=. oExcellentJump=excellentJump oShieldGameObject=shield " +
			"oSpeedLineParentGameObject=speedLines forwardPosition=forward originPosition=origin textureHorse=6; " +
			"CHorseAnimation:playerHorse tsSmoke=smoke tsShadow=shadow; PerfectJump:playerHorse/excellentJump textAdd10=add10");
		Gate = Root("HorseBars+CHorseBars", new Vector3(121, 1.5f, -93));
		Kids(Gate, "door1 door2 door3 door4");
		Wire(Gate, "CHorseBars arrBarDoorTransform=door1,door2,door3,door4");
		UIRoot = Root("UI+GamingScenceUIMgr", Vector3.zero);
		GameObject audio = Root("Audio+CGameScenceAudio", Vector3.zero);
		Kids(audio, "bg~ ready~ res~ warning~ star~ reward~ cheer~ fly~ easy~ stone~ coin~");
		Wire(audio, "CGameScenceAudio oBackgroundGameScence=bg oReadyData=ready oMatchRes=res oWarningTime=warning oStar=star oReward=reward " +
			"oRankFirstCheer=cheer oTextFly=fly oEasy=easy oBtnStone=stone oGainCoin=coin");
		Destination = Root("Destination+MatchDestination", Vector3.zero);
		Kids(Destination, "FinishLine FinishFlag");
		Root("Effects+CloneToolParticleEffect+GameRank", Vector3.zero);
		Field = Root("Field+CFieldTexture", Vector3.zero);
		Kids(Field, "Sky!");
		Wire(Field, "CFieldTexture renderSky=Sky arrDirectFarmRender=");
		if (line)
		{
			Field.AddComponent<CloneDirectFarm>();
			Kids(Field, "farm1+CDirectFarmRender farm1/Plane01! farm2+CDirectFarmRender farm2/Plane01! " +
				"farm3+CDirectFarmRender farm3/Plane01! farm4+CDirectFarmRender farm4/Plane01! roadSign!");
			Wire(Field, "CFieldTexture arrDirectFarmRender=farm1,farm2,farm3,farm4; CloneDirectFarm oNextPartFarm=farm1,farm2,farm3,farm4 oSky=Sky oRoadSign=roadSign; " +
				"CDirectFarmRender:farm1 arrHide=; CDirectFarmRender:farm2 arrHide=; CDirectFarmRender:farm3 arrHide=; CDirectFarmRender:farm4 arrHide=");
			Field.GetComponent<CloneDirectFarm>().tsPlayer = Player.transform;
		}
		MainCamera = Root("Main Camera%+Camera+CTPCamera", new Vector3(121, 12, -140));
		AiParents = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			AiParents[i] = Root("aiParent" + (i + 1) + "%+CDisableAiParent", Vector3.zero);
			Kids(AiParents[i], "forwardSnowWind");
		}
		GameLogic logic = Logic.GetComponent<GameLogic>();
		logic.m_arrAiParent = AiParents;
		logic.m_arrTexture = Textures(6);
		logic.m_arrPersonTexture = Textures(6);
		SkipButton = Root("jumpBegin@+JumpBeginAnimation", Vector3.zero);
	}

	// the AI's side points beside an obstacle (ObstacleLeft/Right, CManagerPool.FindNearPosOfObs): half a lane out
	static void Arms(GameObject root)
	{
		Transform left = root.transform.Find("ObstacleLeft"), right = root.transform.Find("ObstacleRight");
		if (left != null) left.localPosition = new Vector3(-1.4f, 0, 0);
		if (right != null) right.localPosition = new Vector3(1.4f, 0, 0);
	}

	static GameObject Root(string spec, Vector3 position)
	{
		GameObject go = new GameObject(NameOf(spec));
		go.transform.position = position;
		Apply(go, spec);
		return go;
	}

	static void Kids(GameObject root, string specs)
	{
		string prefix = "";
		foreach (string s in specs.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			if (s.EndsWith(":")) { prefix = s.Length == 1 ? "" : s.Substring(0, s.Length - 1) + "/"; continue; }
			Transform t = root.transform;
			foreach (string part in (prefix + s).Split('/'))
			{
				Transform c = t.Find(NameOf(part));
				if (c == null)
				{
					GameObject go = new GameObject(NameOf(part));
					go.transform.parent = t;
					go.transform.localPosition = Vector3.zero;
					Apply(go, part);
					c = go.transform;
				}
				t = c;
			}
		}
	}

	static string NameOf(string spec)
	{
		int i = spec.IndexOfAny("@#$~!%=+".ToCharArray());
		return i < 0 ? spec : spec.Substring(0, i);
	}

	static void Apply(GameObject go, string spec)
	{
		string marks = spec.Substring(NameOf(spec).Length);
		for (int i = 0; i < marks.Length; i++)
		{
			switch (marks[i])
			{
				case '@':
				case '#':
					GUITexture tex = go.AddComponent<GUITexture>();
					go.transform.localScale = new Vector3(0, 0, 1);
					if (marks[i] == '#') { tex.pixelInset = new Rect(0, 0, 200, 20); break; }
					// buttons on a grid of 40 x 40 px spots, one each, above the end screen's row (y 0.25)
					tex.pixelInset = new Rect(-20, -20, 40, 40);
					go.transform.position = new Vector3(0.05f + 0.1f * (buttonSlot % 10), 0.95f - 0.1f * (buttonSlot / 10 % 7), 2);
					buttonSlot++;
					break;
				case '$': go.AddComponent<GUIText>(); break;
				case '~': go.AddComponent<AudioSource>(); break;
				case '!': go.AddComponent<Renderer>().sharedMaterial = new Material(); break;
				case '%': go.AddComponent<Animation>(); break;
				case '=':
				case '+':
					int end = marks.IndexOfAny("@#$~!%=+".ToCharArray(), i + 1);
					string word = end < 0 ? marks.Substring(i + 1) : marks.Substring(i + 1, end - i - 1);
					if (marks[i] == '=') go.layer = int.Parse(word);
					else go.AddComponent(TypeOf(word));
					i += word.Length;
					break;
			}
		}
	}

	static Type TypeOf(string name)
	{
		return typeof(GameLogic).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
	}

	// "Type[:path] field=path field=p1,p2; ..." with paths under the component's object ("." is that object); a Texture[]
	// field takes a count of blank textures; an empty value is an empty array.
	static void Wire(GameObject root, string spec)
	{
		foreach (string group in spec.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
		{
			string[] words = group.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string[] head = words[0].Split(':');
			GameObject owner = head.Length > 1 ? Child(root, head[1]) : root;
			Component comp = Get(owner, TypeOf(head[0]));
			for (int i = 1; i < words.Length; i++)
			{
				string[] kv = words[i].Split('=');
				FieldInfo f = comp.GetType().GetField(kv[0]);
				Type t = f.FieldType;
				if (t == typeof(Texture[])) { f.SetValue(comp, Textures(int.Parse(kv[1]))); continue; }
				if (!t.IsArray) { f.SetValue(comp, Value(owner, kv[1], t)); continue; }
				string[] paths = kv[1].Split(',', StringSplitOptions.RemoveEmptyEntries);
				Array arr = Array.CreateInstance(t.GetElementType(), paths.Length);
				for (int j = 0; j < paths.Length; j++) arr.SetValue(Value(owner, paths[j], t.GetElementType()), j);
				f.SetValue(comp, arr);
			}
		}
	}

	static object Value(GameObject owner, string path, Type t)
	{
		GameObject go = path == "." ? owner : path.StartsWith("../") ? Child(owner.transform.parent.gameObject, path.Substring(3)) : Child(owner, path);
		if (t == typeof(GameObject)) return go;
		return Get(go, t);
	}

	static Component Get(GameObject go, Type t)
	{
		return (Component)typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(t).Invoke(go, null);
	}

	static Texture[] Textures(int n)
	{
		Texture[] arr = new Texture[n];
		for (int i = 0; i < n; i++) arr[i] = new Texture();
		return arr;
	}
}
