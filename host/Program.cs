// The start: does the engine's part on this machine. It registers the game's four scenes with their root scripts
// (no scene or prefab content: what a scene would wire stays as the engine stand-in leaves it), loads StartScence,
// runs frames at 30 per second for the given seconds (default 10) or until Application.Quit, and prints the console.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Root(string name, params Type[] scripts)
	{
		GameObject obj = new GameObject(name);
		foreach (Type script in scripts)
			obj.AddComponent(script);
	}

	static void RaceScence(params Type[] extra)
	{
		Root("GameLogic", typeof(AudioSource), typeof(GameLogic));
		Root("PlayerHorseParent", typeof(CSetPlayerPos), typeof(CBeginAnimationOfPlayer));
		Root("PlayerHorse", typeof(Animation), typeof(AudioSource), typeof(CPlayer), typeof(CHorseAnimation));
		Root("GamingScenceUIMgr", typeof(GamingScenceUIMgr));
		Root("GameScenceAudio", typeof(CGameScenceAudio));
		Root("HorseBars", typeof(CHorseBars));
		Root("MatchDestination", typeof(MatchDestination));
		Root("CloneToolParticleEffect", typeof(CloneToolParticleEffect));
		Root("GameRank", typeof(GameRank));
		Root("FieldTexture", typeof(CFieldTexture));
		Root("JumpBeginAnimation", typeof(GUITexture), typeof(JumpBeginAnimation));
		Root("Main Camera", typeof(Camera), typeof(Animation), typeof(CTPCamera));
		Root("Scenery", extra);
	}

	static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
		EngineHost.RegisterScene(CommonData.m_strMainScence, () =>
		{
			Root("InitGameData", typeof(InitGameData));
			Root("DynamicLoadUI", typeof(DynamicLoadUI));
			Root("Main Camera", typeof(Camera), typeof(Animation), typeof(SaveCamearOriData), typeof(EnterStableOfCamera));
			Root("CloneHorseInStable", typeof(CloneHorseInStable));
			Root("Stable", typeof(Stable));
			Root("UIScenceAudio", typeof(AudioSource), typeof(CUIScenceAudio));
		});
		EngineHost.RegisterScene(CommonData.m_strShiftScence, () => Root("ShiftToNextScence", typeof(ShiftToNextScence)));
		EngineHost.RegisterScene(CommonData.m_strGamingRingScence, () => RaceScence());
		EngineHost.RegisterScene(CommonData.m_strGamingDirectScence, () => RaceScence(typeof(CloneDirectFarm)));
		EngineHost.PlayerPrefsPath = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		EngineHost.LoadScene(CommonData.m_strMainScence);
		EngineHost.Run(seconds);
		Console.WriteLine("ran " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s in " + EngineHost.CurrentScene
			+ ", " + EngineHost.Log.Count + " log lines, " + EngineHost.Exceptions.Count + " script exceptions");
		return 0;
	}
}
