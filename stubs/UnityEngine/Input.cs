// A stand-in for the Unity engine: Input, Time, Screen, Application, SystemInfo and Debug (values come from EngineHost).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Escape = 27, Space = 32,
		A = 97, D = 100, S = 115, W = 119,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum RuntimePlatform { WindowsPlayer = 2, Android = 11 }

	public struct Touch
	{
		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static bool mouseHeld, mouseDown, mouseUp;
		internal static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return EngineHost.MousePosition; } }
		public static Touch[] touches { get { return EngineHost.Touches.ToArray(); } }
		public static int touchCount { get { return EngineHost.Touches.Count; } }
		public static Vector3 acceleration { get { return EngineHost.Acceleration; } }
		public static bool multiTouchEnabled { get; set; }

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		/// <summary>
		/// Only button 0 ever reads as pressed; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void ClearEdges()
		{
			mouseDown = mouseUp = false;
			keysDown.Clear();
			keysUp.Clear();
		}

		internal static void Clear()
		{
			ClearEdges();
			mouseHeld = false;
			keysHeld.Clear();
			multiTouchEnabled = false;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)World.time; } }
		public static float deltaTime { get { return World.deltaTime; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 unless the host sets them; Unity reports the window size.
		/// </summary>
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Fixed figures, unlike Unity, which reports the device's memory.
		/// </summary>
		public static int graphicsMemorySize { get { return 512; } }
		public static int systemMemorySize { get { return 2048; } }
	}

	public static class Application
	{
		/// <summary>
		/// Always WindowsPlayer, whatever the host runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		// loads at the end of the frame
		public static void LoadLevel(string name) { World.pendingLoad = name; }
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Console.WriteLine(line);
			EngineHost.Log.Add(line);
		}
	}
}
