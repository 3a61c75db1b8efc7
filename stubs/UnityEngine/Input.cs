// Stand-in for the Unity engine (UnityEngine): Input, KeyCode and Time. The host presses and releases keys and
// mouse buttons between frames, sets axes and moves the mouse; a key pressed before a frame reads as down for
// that whole frame.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// These values count up from zero and do not match Unity's, where Space is 32 and Mouse0 is
	/// 323. Only the order of Mouse0 through Mouse6 is relied on.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Clear, Return, Pause, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		LeftWindows, RightWindows, Print, Break, Menu,
		Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector3 mouse;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
		/// <summary>
		/// An axis that was never set reads as 0 in this stub. Unity throws for an axis name that
		/// is not set up in its Input Manager.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }

		// ---- host side ----
		public static void PressKey(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void ReleaseKey(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		public static void PressMouse(int button) { PressKey(KeyCode.Mouse0 + button); }
		public static void ReleaseMouse(int button) { ReleaseKey(KeyCode.Mouse0 + button); }
		/// <summary>Sets an axis ("Mouse X", "Mouse Y", "Mouse ScrollWheel"); it keeps its value until set again.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void MoveMouse(float x, float y) { mouse = new Vector3(x, y, 0); }

		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { held.Clear(); EndFrame(); axes.Clear(); mouse = Vector3.zero; }
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { deltaTime = 0; unscaledDeltaTime = 0; time = 0; timeScale = 1f; frameCount = 0; }
	}
}
