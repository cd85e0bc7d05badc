using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The menu scene (StartScence) as a scene file would hold it, and the menu panels the game loads from Resources,
// built as templates for the paths the game's own code loads (DynamicLoadUI "UI/<Name>", UiTitleAnimation, ChooseLevel,
// DailyLoginUI, UIDailyTask, CloneHorseInStable).
//
// Layout: every button gets its own 30 x 16 px rect, centred in a cell of a 20 x 20 grid (40 x 24 px cells) over the
// 800 x 480 screen, so a click at one button's centre hits no other button. Cells that would overlap the rects the
// code places itself (level slots, daily login and daily task claims, the stable-horse touch range, and the
// 100 x 20 px corner where the plain widgets sit) are skipped.
public static class MenuScene
{
	public const float ShiftTime = 1.5f;		// a screen change: 0.5 s to the switch, the fade releases the UI lock by ~1.1 s

	static int cell;
	static List<Rect> reserved;

	// Register the scenes and every menu panel; call after EngineHost.Reset (GameTest's constructor does that).
	public static void Register()
	{
		cell = 0;
		reserved = new List<Rect> { new Rect(0, 0, 100, 20), HorseTouchRange };
		foreach (float y in new float[] { 0.625f, 0.365f })
			foreach (float x in new float[] { 0.265f, 0.5f, 0.73f })
				reserved.Add(new Rect(x * 800 - 40, y * 480 - 20, 80, 40));
		for (int i = 0; i < 5; i++) reserved.Add(new Rect(80 + 160 * i - 30, 144 - 12, 60, 24));
		for (int i = 0; i < 3; i++) reserved.Add(new Rect(400 - 32, DailyTaskClaimY(i) - 8, 64, 16));
		EngineHost.ClipLengths["titleShowAnimation"] = 1f;
		EngineHost.RegisterScene("StartScence", BuildStartScence);
		EngineHost.RegisterScene("ShiftScence", () => new GameObject("ShiftToNextScence").AddComponent<ShiftToNextScence>());

		Panel("UI/TitleUI", typeof(UiTitleAnimation), "").GetComponent<UiTitleAnimation>().objFirstPageUI = null;
		Panel("UI/FirstPageUI", typeof(UIFirstPage), "oDlayShowUIParent: moregames dailylogin start gameset");
		Panel("UI/BlackgroundUI", typeof(ShiftUiWithBackground), "");
		Place(Panel("UI/JumpLookAtStable", typeof(JumpLookStableAnim), ""));
		Panel("UI/MainUI", typeof(UiMain), "objUiOp: shop myhorse singleplayer left right store back dailytask offertime");
		Panel("UI/LevelUI", typeof(ChooseLevel), "UiLevelSelectOp: back dailytask propage nextpage store step1 step2 step3 videoad g");
		Panel("UI/UI_Level/UnlockLevelUI", null, "", "textStarCount");
		Panel("UI/UI_Level/level_select", null, "", "leveltitle", "level_lock", "textRewardTime", "reardcoin", "icon", "star1", "star2", "star3", "levelislock");
		GameObject slot = Panel("UI/UI_Level/clickbtnoflevel", null, "");
		slot.transform.localScale = Vector3.zero;
		slot.guiTexture.pixelInset = new Rect(-40, -20, 80, 40);
		Panel("UI/LevelInfoUI", typeof(CurLevelInfo), "objLevelInfoOp: back dailytask next store", "LevelInfoUiDisplay/textRaceName",
			"LevelInfoUiDisplay/textSiteName", "LevelInfoUiDisplay/textRound", "LevelInfoUiDisplay/textCompetitors",
			"LevelInfoUiDisplay/textTask1", "LevelInfoUiDisplay/textTask2", "LevelInfoUiDisplay/textTask3");
		Panel("UI/HorseSelectUI", typeof(HorseSelectUI), "objOperateUiParent: back left right store pay shoe rein saddle whip start");
		Panel("UI/UpdateHorseUI", typeof(UpdateHorse), "objOperateUiParent: back store dailytask left right rein shoe saddle whip pay");
		Panel("UI/ShopWithDollarUI", typeof(ShopWithDollarUi), "objShopWithDollarUiOpParent: back dailytask store coin horse offertime card1 card2 card3 card4 card5 card6 videoad g");
		Panel("UI/ShopWithToolUI", typeof(ShopWithToolUI), "objShopWithToolUiOpParent: back dailytask store coin horse offertime toolAddSpeed toolShield toolAutoJump videoad g");
		Panel("UI/OfferTimeUI", typeof(UiOfferTime), "objCurOpUiParnet: cancel pay");
		Panel("UI/LevelOfferTimeUI", typeof(LevelOfferTime), "objCurOpUiParnet: cancel pay");
		Panel("UI/DailyTaskUI", typeof(UIDailyTask), "opParent: cancel");
		GameObject task = Panel("UI/DailyTaskItemUI", null, "", "textTaskDes", "claim", "textCoinValue", "textTaskProgress", "complete");
		task.transform.Find("claim").localPosition = new Vector3(0.5f, 0, 0);
		task.transform.Find("claim").guiTexture.pixelInset = new Rect(-30, -10, 60, 20);
		Panel("UI/RewardConfirmUI", typeof(RewardConfirmUI), ": OK", "textOK");
		Panel("UI/BuyToolConfirmUI", typeof(BuyToolConfirmUI), ": OK cancel", "textOK");
		Panel("UI/FirstWonRewardUI", typeof(FirstWonRewardUI), ": objClaimReward");
		Panel("UI/StepRewardUI", typeof(SetRewardFlagPos), "");
		Panel("UI/TutorialEquipUpUI", typeof(CTutorialEquipUp), "");
		GameObject center = Panel("UI/CenterUI", typeof(UiCenter), "objCurOpUiParnet: cancel sound music gravity manual sensitive credit notify username");
		UiCenter uiCenter = center.GetComponent<UiCenter>();
		uiCenter.objSensitiveBackground.guiTexture.pixelInset = ButtonRect(center.transform.Find("objCurOpUiParnet/sensitive").gameObject);
		Panel("UI/CreditsUI", typeof(CreditsUI), ": cancel");
		Panel("UI/ExitUI", typeof(UIExit), "buttonParent: moregames yes no", "textRemark");
		Panel("UI/DailyLoginUI", typeof(DailyLoginUI), ": oCancel");
		GameObject day = Panel("UI/LoginDayItemUI", null, "", "textRemark", "claimFlag", "woodTop", "woodDown", "claim", "bigIcon",
			"woodArrow", "whiteArrow", "textReward", "coinFlagMore", "coinFlagLess");
		day.transform.Find("claim").localPosition = new Vector3(0.1f, 0.3f, 0);
		day.transform.Find("claim").guiTexture.pixelInset = new Rect(-30, -12, 60, 24);
		foreach (string badge in new string[] { "DailyTaskWakeUI", "DailyBonusAwakeUI", "DailyBonusNotConnectInternetAwakeUI", "MoreGameAwakeUI" })
			Panel("UI/" + badge, null, "");
		Panel("UI/VideoRewardUI", typeof(VideoRewardUI), ": OK");
		Panel("UI/RateUI", typeof(RateUI), ": go cancel");
		EngineHost.MakeAsset("horseInStable", go =>
		{
			go.AddComponent<Animation>();
			go.AddComponent<materialHorseInStable>().horseMaterial = go.AddComponent<Renderer>();
			go.AddComponent<horseAnimationInStable>();
		});
	}

	// The screen rect the stable horses answer to (CloneHorseInStable.guitextureTouchRangeOfHorseInStable).
	public static readonly Rect HorseTouchRange = new Rect(340, 200, 120, 80);

	// Screen y of daily task item i's claim button (UIDailyTask maps the mouse y into its 0.175 + 0.6 sub-viewport).
	public static float DailyTaskClaimY(int i) { return ((0.405f - i * 0.29f) * 0.6f + 0.175f) * 480; }

	// The StartScence roots, with the fields a scene file would wire, woken as a loaded scene wakes.
	static void BuildStartScence()
	{
		new GameObject("InitGameData").AddComponent<InitGameData>();
		CUIScenceAudio audio = new GameObject("CUIScenceAudio").AddComponent<CUIScenceAudio>();
		foreach (string f in new string[] { "oBtnStone", "oGainCoin", "oBtnWood", "oBtnUpdateEquipSuccess", "oBtnTurnPage", "oHorseSneeze", "oHorseShake", "oBackgroundUI", "oHorseEasy" })
		{
			GameObject source = new GameObject(f);
			source.AddComponent<AudioSource>();
			source.transform.parent = audio.transform;
			typeof(CUIScenceAudio).GetField(f).SetValue(audio, source);
		}
		DynamicLoadUI ui = new GameObject("DynamicLoadUI").AddComponent<DynamicLoadUI>();
		ui.textureGrayStar = new Texture { name = "grayStar" };
		ui.textureLightStar = new Texture { name = "lightStar" };
		ui.textureLightVideoAdBtn = new Texture { name = "lightVideoAdBtn" };
		ui.textureBrayVideoAdBtn = new Texture { name = "grayVideoAdBtn" };

		Stable stable = new GameObject("Stable").AddComponent<Stable>();
		stable.transBarDoor = new Transform[6];
		for (int i = 0; i < 6; i++)
		{
			stable.transBarDoor[i] = new GameObject("door" + i).transform;
			stable.transBarDoor[i].parent = stable.transform;
		}
		GameObject black = Widget("BlackUI", stable.transform);
		black.SetActive(false);
		stable.transBlackUI = black.transform;

		CloneHorseInStable horses = new GameObject("CloneHorseInStable").AddComponent<CloneHorseInStable>();
		horses.textureOfHorse = new Texture[6];
		for (int i = 0; i < 6; i++) horses.textureOfHorse[i] = new Texture { name = "horse" + i };
		GameObject touch = Widget("touchRange", horses.transform);
		touch.guiTexture.pixelInset = HorseTouchRange;
		horses.guitextureTouchRangeOfHorseInStable = touch.guiTexture;

		GameObject cam = new GameObject("Main Camera");
		cam.transform.position = new Vector3(0, 3, -12);
		cam.transform.eulerAngles = new Vector3(10, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<Animation>();
		cam.AddComponent<SaveCamearOriData>();
		EnterStableOfCamera enter = cam.AddComponent<EnterStableOfCamera>();
		enter.objLeaves = new GameObject("leaves");
		enter.oCloneHorseManager = horses;
		enter.transBarDoor = stable.transBarDoor;
	}

	// Load the menu scene and run until the title page shows (about 1 s). With fakeLoadingOver the title takes input
	// at once (a later visit); otherwise it refuses input for the platform's 5 s, as on a launch.
	public static void StartAtTitle(bool fakeLoadingOver = true)
	{
		Platform.bWaitFakeLoadingOver = fakeLoadingOver;
		EngineHost.LoadScene("StartScence");
		EngineHost.Run(1.2f);
	}

	// Reach the main menu as a returning player does: title (closing the daily login popup if it opened), start, the
	// stable intro, the fade to the main menu. Marks the base tutorial done first (else start opens the tutorial race).
	public static void StartAtMain()
	{
		PlayerPrefs.SetInt(CFileData.STUTORIAL, 1);
		CFileData.bCompleteBaseOperationOfTutorial = true;
		StartAtTitle();
		if (Panel("DailyLoginUI") != null && Panel("DailyLoginUI").activeInHierarchy)
			ClickButton("DailyLoginUI", "oCancel");
		ClickButton(UIFirstPage.instance.gameObject, "start");
		EngineHost.Run(1.2f + ShiftTime);
	}

	// A live panel under DynamicLoadUI by name ("MainUI", "ShopWithToolUI", ...), or null if it was never loaded.
	public static GameObject Panel(string name)
	{
		Transform t = DynamicLoadUI.instance.transform.Find(name);
		return t == null ? null : t.gameObject;
	}

	// The panel is loaded and showing.
	public static bool Shown(string name)
	{
		GameObject go = Panel(name);
		return go != null && go.activeInHierarchy;
	}

	// A named child at any depth (the panel itself if it has that name).
	public static GameObject Child(GameObject panel, string name)
	{
		if (panel.name == name) return panel;
		foreach (Transform t in panel.transform)
		{
			GameObject found = Child(t.gameObject, name);
			if (found != null) return found;
		}
		return null;
	}

	// Click a panel's named button at its centre (mouse down, frame, mouse up, frame).
	public static void ClickButton(GameObject panel, string button)
	{
		EngineHost.Click(EngineHost.ScreenCenter(Child(panel, button)));
	}

	public static void ClickButton(string panel, string button) { ClickButton(Panel(panel), button); }

	// ---- building ----

	// A panel template for path: a root (named after the path's last part) with a GUITexture, GUIText and Animation,
	// the script (if any), the buttons ("parentField: name name ..."; an empty parent field puts them under the root;
	// the parent becomes that public field), named children (paths under the root), and every public field of the
	// script still null wired to a child named after it (containers, named *Parent*, are plain and unscaled).
	static GameObject Panel(string path, Type script, string buttons, params string[] children)
	{
		return EngineHost.MakeAsset(path, root =>
		{
			AddWidget(root, new Rect(0, 0, 100, 20));
			Component c = script == null ? null : root.AddComponent(script);
			if (buttons.Length > 0)
			{
				string[] parts = buttons.Split(':');
				Transform parent = parts[0].Trim().Length > 0 ? Container(parts[0].Trim(), root.transform) : root.transform;
				foreach (string b in parts[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					GameObject btn = Widget(b, parent);
					Place(btn);
					if (b == "videoad") btn.AddComponent<VideoBtn>();
				}
			}
			foreach (string p in children)
			{
				string[] parts = p.Split('/');
				Transform t = root.transform;
				for (int i = 0; i < parts.Length - 1; i++) t = t.Find(parts[i]) ?? Container(parts[i], t);
				Widget(parts[parts.Length - 1], t);
			}
			if (c != null) Wire(c, root);
		});
	}

	static readonly Dictionary<string, int> arrayLength = new Dictionary<string, int> {
		{ "arrHorseStar", 7 }, { "arrTransTextRemark", 6 }, { "arrTransTextPay", 6 }, { "childOfRein", 4 }, { "childOfSaddle", 4 },
		{ "childOfShoe", 4 }, { "childOfWhip", 4 }, { "arrTransWealthOneChild", 4 }, { "arrTransWealthTwoChild", 4 },
		{ "arrTransWealthThreeChild", 4 }, { "arrTransWealthFourChild", 4 }, { "arrTransWealthFiveChild", 4 }, { "arrTransWealthSixChild", 4 } };

	static void Wire(Component c, GameObject root)
	{
		for (Type t = c.GetType(); t != typeof(UI_Logic) && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				if (ft.IsArray && ft.GetArrayRank() == 1 && typeof(UnityEngine.Object).IsAssignableFrom(ft.GetElementType()))
				{
					int n;
					if (!arrayLength.TryGetValue(f.Name, out n)) n = 3;
					Array a = Array.CreateInstance(ft.GetElementType(), n);
					for (int i = 0; i < n; i++) a.SetValue(Make(ft.GetElementType(), f.Name + i, root), i);
					f.SetValue(c, a);
				}
				else if (typeof(UnityEngine.Object).IsAssignableFrom(ft))
					f.SetValue(c, Make(ft, f.Name, root));
			}
	}

	static UnityEngine.Object Make(Type type, string name, GameObject root)
	{
		if (type == typeof(Texture)) return new Texture { name = name };
		GameObject existing = Child(root, name);
		GameObject go = existing ?? (name.Contains("arent") ? Container(name, root.transform).gameObject : Widget(name, root.transform));
		if (existing == null && name.Contains("Camera")) go.AddComponent<Camera>();
		if (type == typeof(GameObject)) return go;
		if (type == typeof(Transform)) return go.transform;
		return (UnityEngine.Object)typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
	}

	static Transform Container(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.transform;
	}

	// A plain GUI widget: GUITexture (a 100 x 20 px rect at the bottom-left corner), GUIText and Animation, unscaled
	// (a GUITexture's screen rect is its position in viewport units plus its pixel inset).
	static GameObject Widget(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localScale = Vector3.zero;
		AddWidget(go, new Rect(0, 0, 100, 20));
		return go;
	}

	static void AddWidget(GameObject go, Rect inset)
	{
		go.AddComponent<GUITexture>().pixelInset = inset;
		go.AddComponent<GUIText>();
		go.AddComponent<Animation>();
	}

	// Give a button the next free grid cell.
	static void Place(GameObject btn)
	{
		Rect r;
		do
		{
			if (cell >= 400) throw new InvalidOperationException("menu fixture: no free button cell");
			r = new Rect(cell % 20 * 40 + 5, 480 - (cell / 20 + 1) * 24 + 4, 30, 16);
			cell++;
		} while (reserved.Exists(x => x.xMin < r.xMax && r.xMin < x.xMax && x.yMin < r.yMax && r.yMin < x.yMax));
		btn.transform.localScale = Vector3.zero;
		btn.transform.localPosition = new Vector3((r.x + 15) / 800, (r.y + 8) / 480, 1);
		btn.guiTexture.pixelInset = new Rect(-15, -8, 30, 16);
	}

	static Rect ButtonRect(GameObject btn)
	{
		Vector3 p = btn.transform.localPosition;
		return new Rect(p.x * 800 - 15, p.y * 480 - 8, 30, 16);
	}
}
