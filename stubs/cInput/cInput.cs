// Stand-in for the cInput key-binding package: named actions bound to keys (saved in PlayerPrefs),
// axes made of two actions, and rebinding by scanning for the next key pressed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class cInput
{
	const string PrefPrefix = "cInput_";
	const string NoKey = "None";
	const string WheelUp = "Mouse Wheel Up";
	const string WheelDown = "Mouse Wheel Down";

	class Action
	{
		public string name;
		public string defaultKey;
		public string[] keys = { null, NoKey, NoKey }; // slot 0 unused (the name), slots 1 and 2 hold keys
	}

	class Axis
	{
		public string negative;
		public string positive;
	}

	static readonly List<Action> actions = new List<Action>();
	static readonly Dictionary<string, Action> actionsByName = new Dictionary<string, Action>();
	static readonly Dictionary<string, Axis> axes = new Dictionary<string, Axis>();
	static readonly List<string> modifiers = new List<string>();
	static bool usePlayerPrefs;
	static cInputHelper helper;

	static Action scanAction;
	static int scanSlot;
	static bool isScanning;
	static int scanStartFrame;
	static bool scanMouseButtons;
	static bool scanKeyboard;

	// ---- setup ----

	public static void Init()
	{
		actions.Clear();
		actionsByName.Clear();
		axes.Clear();
		modifiers.Clear();
		isScanning = false;
		scanAction = null;
		usePlayerPrefs = true;
		if (!helper) {
			GameObject go = new GameObject("cInput");
			UnityEngine.Object.DontDestroyOnLoad(go);
			helper = go.AddComponent<cInputHelper>();
		}
	}

	public static void AddModifier(string key)
	{
		if (!modifiers.Contains(key))
			modifiers.Add(key);
	}

	public static void SetKey(string action, string key)
	{
		Action a;
		if (!actionsByName.TryGetValue(action, out a)) {
			a = new Action { name = action };
			actions.Add(a);
			actionsByName[action] = a;
		}
		a.defaultKey = key;
		a.keys[1] = key;
		a.keys[2] = NoKey;
		if (usePlayerPrefs) {
			for (int slot = 1; slot <= 2; slot++) {
				string pref = PrefName(action, slot);
				if (PlayerPrefs.HasKey(pref))
					a.keys[slot] = PlayerPrefs.GetString(pref, a.keys[slot]);
			}
		}
	}

	public static void SetAxis(string name, string negativeAction, string positiveAction)
	{
		axes[name] = new Axis { negative = negativeAction, positive = positiveAction };
	}

	// ---- queries ----

	public static bool GetKey(string action) { return Check(action, 0); }
	public static bool GetKeyDown(string action) { return Check(action, 1); }
	public static bool GetKeyUp(string action) { return Check(action, 2); }
	public static bool GetButton(string action) { return Check(action, 0); }
	public static bool GetButtonDown(string action) { return Check(action, 1); }

	public static float GetAxis(string name)
	{
		Axis axis;
		if (!axes.TryGetValue(name, out axis))
			return 0f;
		float value = 0f;
		if (GetKey(axis.negative)) value -= 1f;
		if (GetKey(axis.positive)) value += 1f;
		return value;
	}

	public static string GetText(string action)
	{
		Action a;
		return actionsByName.TryGetValue(action, out a) ? a.keys[1] : "";
	}

	public static string GetText(int index, int slot)
	{
		if (index < 0 || index >= actions.Count || slot < 0 || slot > 2)
			return "";
		Action a = actions[index];
		return slot == 0 ? a.name : a.keys[slot];
	}

	public static int length { get { return actions.Count; } }

	public static bool anyKey { get { return Input.anyKey; } }

	// ---- rebinding ----

	// The scan takes a mouse button only with mouseBut and a keyboard key only with keyb; this stand-in
	// has no joystick, and no axis is taken.
	public static void ChangeKey(string action, int slot, bool mouseAx = false, bool mouseBut = true,
		bool joyAx = false, bool joyBut = true, bool keyb = true)
	{
		Action a;
		if (!actionsByName.TryGetValue(action, out a) || slot < 1 || slot > 2) {
			Debug.LogWarning("cInput.ChangeKey: no such action or slot: " + action + " " + slot);
			return;
		}
		scanAction = a;
		scanSlot = slot;
		scanMouseButtons = mouseBut;
		scanKeyboard = keyb;
		scanStartFrame = Time.frameCount; // the click that started the scan is not taken as the new key
		isScanning = true;
	}

	public static bool scanning {
		get { return isScanning; }
		set {
			isScanning = value && scanAction != null;
			if (!value)
				scanAction = null;
		}
	}

	// Called by the helper each frame: binds the first key pressed this frame that the scan takes to the
	// scanned slot; Escape ends the scan.
	internal static void Scan()
	{
		if (!isScanning || scanAction == null || Time.frameCount == scanStartFrame)
			return;
		foreach (KeyCode code in Enum.GetValues(typeof(KeyCode))) {
			if (code == KeyCode.None || !Input.GetKeyDown(code))
				continue;
			if (code != KeyCode.Escape && !(code >= KeyCode.Mouse0 && code <= KeyCode.Mouse6 ? scanMouseButtons : scanKeyboard))
				continue;
			if (code != KeyCode.Escape) {
				scanAction.keys[scanSlot] = code.ToString();
				Save(scanAction);
				PlayerPrefs.Save();
			}
			scanning = false;
			return;
		}
	}

	// ---- saved bindings ----

	public static void Clear()
	{
		foreach (Action a in actions)
			for (int slot = 1; slot <= 2; slot++)
				PlayerPrefs.DeleteKey(PrefName(a.name, slot));
		PlayerPrefs.Save();
	}

	public static void ResetInputs()
	{
		scanning = false;
		foreach (Action a in actions) {
			a.keys[1] = a.defaultKey;
			a.keys[2] = NoKey;
			Save(a);
		}
		PlayerPrefs.Save();
	}

	static void Save(Action a)
	{
		for (int slot = 1; slot <= 2; slot++)
			PlayerPrefs.SetString(PrefName(a.name, slot), a.keys[slot]);
	}

	static string PrefName(string action, int slot)
	{
		return PrefPrefix + action + "_" + slot;
	}

	// ---- key state ----

	// mode: 0 held, 1 pressed this frame, 2 released this frame
	static bool Check(string action, int mode)
	{
		Action a;
		if (!actionsByName.TryGetValue(action, out a))
			return false;
		return KeyState(a.keys[1], mode) || KeyState(a.keys[2], mode);
	}

	static bool KeyState(string key, int mode)
	{
		if (string.IsNullOrEmpty(key) || key == NoKey)
			return false;
		if (key == WheelUp || key == WheelDown) {
			// The scroll axis is a per-frame delta, so held and pressed are the same; it is never "released".
			if (mode == 2)
				return false;
			float wheel = Input.GetAxis("Mouse ScrollWheel");
			return key == WheelUp ? wheel > 0f : wheel < 0f;
		}
		KeyCode code;
		if (!Enum.TryParse(key, out code))
			return false;
		switch (mode) {
			case 1: return Input.GetKeyDown(code);
			case 2: return Input.GetKeyUp(code);
			default: return Input.GetKey(code);
		}
	}
}

// Hidden helper object that lets cInput scan for a new key each frame.
internal class cInputHelper : MonoBehaviour
{
	void Update()
	{
		cInput.Scan();
	}
}
