// Stand-in for the Unity engine (UnityEngine): Application, Debug (to the console), ScriptableObject,
// Resources (a ScriptableObject filled from its JSON data file in the game's Resources folder), the attributes
// the scripts use, and UnityEngine.EventSystems.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum SystemLanguage { English, Thai, Unknown }

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		/// <summary>The language of the machine; the host may set it.</summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>Host side: whether Quit was called.</summary>
		public static bool quitRequested;
		/// <summary>Saves the preferences, as quitting a built player does.</summary>
		public static void Quit() { PlayerPrefs.Save(); quitRequested = true; }
		internal static void Reset() { quitRequested = false; systemLanguage = SystemLanguage.English; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); Engine.Errors.Add(message + ""); }
		public static void LogException(Exception e) { Console.Error.WriteLine(e); Engine.Errors.Add(e.GetType().Name + ": " + e.Message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.json beside the program into a new T (public fields by name), or null.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			T obj = (T)JsonSerializer.Deserialize(File.ReadAllText(file), typeof(T), new JsonSerializerOptions { IncludeFields = true });
			obj.name = path;
			return obj;
		}

		/// <summary>Every live object of the type, in the scene or kept out of it, active or not.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
			}
			return list.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenu : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public class BaseEventData { }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
		/// <summary>Calls the function on each component of the object that implements T; true if any did.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			bool any = false;
			foreach (T handler in target.GetComponents<T>()) { functor(handler, eventData); any = true; }
			return any;
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>The UnityEngine.UI namespace; the game's screens use NGUI, so it holds nothing else.</summary>
	internal static class Placeholder { }
}
