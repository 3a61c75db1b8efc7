// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in a JSON file so a saved game is still there
// when the program starts again. Save and Application.Quit write the file; the host may point FilePath elsewhere.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

		/// <summary>Host side: the file the preferences live in; setting it reads that file.</summary>
		public static string FilePath
		{
			get { return path; }
			set { path = value; store = null; }
		}

		static Store Data
		{
			get
			{
				if (store == null)
					store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
				return store;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { DeleteKey(key); Data.ints[key] = value; }
		public static void SetFloat(string key, float value) { DeleteKey(key); Data.floats[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); Data.strings[key] = value; }
		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }
		public static void DeleteAll() { store = new Store(); }
		public static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(Data)); }
	}
}
