// Stand-in for the Unity engine (UnityEngine): the host side that plays Unity's part. It keeps the scene's
// objects, wakes and enables components, runs frames (Start, FixedUpdate, physics, Update, coroutines, Invoke
// timers, LateUpdate, OnGUI, pending destroys, scene loads) and sends messages by name, private ones included.
// Host calls: Reset, Step, Run, Build, MakePrefab and Errors; Input and PlayerPrefs have their own host calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> timedDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<GameObject> pendingWake = new List<GameObject>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly MethodInfo shallowCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static int buildDepth;
		static string pendingScene;
		static GameObject mouseTarget;
		internal static Scene activeScene = new Scene("");

		/// <summary>Exceptions thrown by the game's scripts and Debug.LogError messages, as Unity's console would show them.</summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>Destroys every object and puts time, input, physics, screen and scene state back to a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.InScene && go.transform.parent == null) DestroyTree(go);
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); timedDestroy.Clear(); pendingWake.Clear();
			buildDepth = 0; pendingScene = null; mouseTarget = null; activeScene = new Scene("");
			SceneManager.ClearHandlers();
			Time.Reset(); Input.Reset(); Physics.Reset(); Screen.Reset(); QualitySettings.Reset(); Cursor.Reset(); GUI.Reset();
			AudioListener.volume = 1f; Application.Reset(); Random.InitState(1);
			Errors.Clear();
		}

		/// <summary>Runs the code that builds a scene's objects, then wakes them all, as Unity does once a scene has loaded.</summary>
		public static void Build(Action build)
		{
			buildDepth++;
			try { build(); }
			finally { buildDepth--; }
			if (buildDepth == 0) FlushWake();
		}

		/// <summary>Keeps the object out of the scene as a prefab: never updated, never found; Instantiate brings in a clone.
		/// Parent its children to it before adding their components.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		/// <summary>Runs frames of dt (unscaled) seconds until the given time has passed.</summary>
		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		/// <summary>Advances one frame by dt seconds (scaled by Time.timeScale).</summary>
		public static void Step(float dt = 0.02f)
		{
			Time.Advance(dt);
			foreach (Behaviour b in Behaviours())
				if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start", null); }
			MouseEvents();
			// FixedUpdate runs once per Step here, with the frame's own dt. Unity runs it at
			// fixedDeltaTime steps instead, so a frame may call it zero times or several times.
			CallAll("FixedUpdate");
			Physics.Step();
			CallAll("Update");
			RunCoroutines();
			RunInvokes();
			CallAll("LateUpdate");
			CallAll("OnGUI");
			FlushDestroys();
			FlushScene();
			Input.EndFrame();
		}

		// ---- registry -----------------------------------------------------------------------------------

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in objects.ToArray()) if (go.InScene) yield return go;
		}

		/// <summary>Scene objects of a type (GameObjects or components) on active objects, or on all when includeInactive.</summary>
		internal static IEnumerable<Object> SceneObjects(Type type, bool includeInactive)
		{
			foreach (GameObject go in LiveObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { yield return go; continue; }
				foreach (Component c in go.components.ToArray()) if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
			}
		}

		static List<Behaviour> Behaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Behaviour b) list.Add(b);
			return list;
		}

		// ---- components and activation -------------------------------------------------------------------

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.transform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && !t.IsAbstract && go.GetComponent(t) == null) AddComponent(go, t);
			Component c = (Component)Activator.CreateInstance(type, true);
			SerializedDefaults(c);
			c.owner = go;
			go.components.Add(c);
			if (c is Behaviour b && go.InScene && go.activeInHierarchy)
			{
				if (buildDepth > 0) pendingWake.Add(go);
				else Wake(b);
			}
			return c;
		}

		/// <summary>As Unity's serializer does, a script's serialized strings, arrays and lists start empty, not null.</summary>
		static void SerializedDefaults(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.GetValue(c) != null) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabled && !b.enabledCalled && !b.destroyed && b.owner.activeInHierarchy) { b.enabledCalled = true; Call(b, "OnEnable", null); }
		}

		static void WakeTree(GameObject go)
		{
			if (!go.InScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) if (c is Behaviour b && !b.destroyed) Wake(b);
			foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
		}

		static void SleepTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour b && b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable", null); }
				coroutines.RemoveAll(r => r.owner == c);
			}
			foreach (Transform child in go.transform.children.ToArray()) SleepTree(child.gameObject);
		}

		static void FlushWake()
		{
			GameObject[] list = pendingWake.ToArray();
			pendingWake.Clear();
			foreach (GameObject go in list) WakeTree(go);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.selfActive == value) return;
			bool was = go.InScene && go.activeInHierarchy;
			go.selfActive = value;
			HierarchyChanged(go, was);
		}

		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			bool now = go.InScene && go.activeInHierarchy;
			if (!wasActive && now)
			{
				if (buildDepth > 0) pendingWake.Add(go);
				else WakeTree(go);
			}
			else if (wasActive && !now) SleepTree(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.destroyed || b.owner == null || !b.awoken || !b.owner.InScene || !b.owner.activeInHierarchy) return;
			if (b.enabled && !b.enabledCalled) { b.enabledCalled = true; Call(b, "OnEnable", null); }
			else if (!b.enabled && b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable", null); }
		}

		// ---- messages ------------------------------------------------------------------------------------

		static MethodInfo FindMethod(Type type, string name, int argc)
		{
			string key = type.FullName + ":" + name + ":" + argc;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo best = null;
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == argc) { best = m; break; }
					if (n == 0 && best == null) best = m;
				}
				if (best != null) break;
			}
			methods[key] = best;
			return best;
		}

		/// <summary>Calls a method by name, public or private, as Unity's messages do; an exception is logged, as Unity's console would.</summary>
		internal static bool Call(Component target, string name, object[] args)
		{
			args = args ?? new object[0];
			MethodInfo m = FindMethod(target.GetType(), name, args.Length);
			if (m == null) return false;
			// A message method declared to return IEnumerator, such as an IEnumerator Start, only
			// has its iterator created here, so its body never runs. Unity starts such a method as
			// a coroutine.
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			return true;
		}

		/// <summary>Sends a message to every script on an active object, enabled or not (as trigger and mouse messages are).</summary>
		internal static void SendToObject(GameObject go, string name, params object[] args)
		{
			if (!go || !go.InScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, name, args);
		}

		static void CallAll(string name)
		{
			foreach (Behaviour b in Behaviours())
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, name, null);
		}

		/// <summary>
		/// Only OnMouseDown, OnMouseDrag and OnMouseUp are sent here. Unity also sends
		/// OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseUpAsButton.
		/// </summary>
		static void MouseEvents()
		{
			if (Input.GetMouseButtonDown(0))
			{
				Camera cam = Camera.main;
				RaycastHit hit;
				mouseTarget = cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
				if (mouseTarget) SendToObject(mouseTarget, "OnMouseDown");
			}
			else if (Input.GetMouseButton(0) && mouseTarget) SendToObject(mouseTarget, "OnMouseDrag");
			if (Input.GetMouseButtonUp(0) && mouseTarget) { SendToObject(mouseTarget, "OnMouseUp"); mouseTarget = null; }
		}

		// ---- coroutines and Invoke -----------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		/// <summary>Starts the named coroutine method with its one argument; StopCoroutine(name) stops it.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, object value)
		{
			Coroutine c = StartCoroutine(owner, (IEnumerator)FindMethod(owner.GetType(), name, 1).Invoke(owner, new[] { value }));
			if (c != null) c.name = name;
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { coroutines.Remove(c); return; }
			c.lastFrame = Time.frameCount;
			// Only WaitForSeconds delays a coroutine here. Any other yielded value, such as
			// WaitForEndOfFrame, WaitForFixedUpdate or another Coroutine, resumes it on the next
			// frame. Unity waits for each of those: a yielded Coroutine, for example, holds the
			// caller until it finishes.
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c)) continue;
				if (!c.owner) { coroutines.Remove(c); continue; }
				if (!c.owner.gameObject.activeInHierarchy || c.lastFrame == Time.frameCount || Time.time < c.resumeAt) continue;
				Advance(c);
			}
		}

		static void RunInvokes()
		{
			List<Invocation> due = invokes.FindAll(i => Time.time >= i.due);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation inv in due)
			{
				if (!invokes.Contains(inv)) continue;
				if (!inv.owner) { invokes.Remove(inv); continue; }
				if (inv.rate > 0) inv.due += inv.rate; else invokes.Remove(inv);
				if (!Call(inv.owner, inv.method, null)) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		// ---- destroy, instantiate, scenes ---------------------------------------------------------------

		internal static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (t > 0) timedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		static void FlushDestroys()
		{
			foreach (KeyValuePair<Object, float> kv in timedDestroy.ToArray())
				if (Time.time >= kv.Value) { timedDestroy.Remove(kv); pendingDestroy.Add(kv.Key); }
			Object[] list = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object o in list)
			{
				if (o is GameObject go) DestroyTree(go);
				else if (o is Component c) DestroyComponent(c);
				else if (o != null) o.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			if (go.InScene && go.activeInHierarchy) SleepTree(go);
			CallOnDestroy(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			MarkDestroyed(go);
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (c is Behaviour b && b.awoken) Call(b, "OnDestroy", null);
			foreach (Transform child in go.transform.children.ToArray()) CallOnDestroy(child.gameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
			foreach (Component c in go.components) Forget(c);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			coroutines.RemoveAll(r => r.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		static void DestroyComponent(Component c)
		{
			if (c is Transform || c.destroyed) return;
			if (c is Behaviour b)
			{
				if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable", null); }
				if (b.awoken) Call(b, "OnDestroy", null);
			}
			Forget(c);
			c.owner.components.Remove(c);
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			buildDepth++;
			GameObject clone;
			try
			{
				clone = CloneTree(source, map);
				foreach (Object o in map.Values) if (o is Component c && !(c is Transform)) Remap(c, map);
				clone.name = source.name + "(Clone)";
				if (parent != null) clone.transform.SetParent(parent, false);
				if (position.HasValue) { clone.transform.position = position.Value; clone.transform.rotation = rotation.Value; }
			}
			finally { buildDepth--; }
			pendingWake.Add(clone);
			if (buildDepth == 0) FlushWake();
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.selfActive = source.selfActive;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)c.CloneRaw();
				copy.owner = go;
				if (copy is Behaviour b) { b.awoken = false; b.enabledCalled = false; b.started = false; }
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentTransform = go.transform;
				go.transform.children.Add(childCopy.transform);
			}
			return go;
		}

		/// <summary>References into the cloned hierarchy point at the clone; arrays, collections and the game's
		/// serializable objects are copied.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object v = f.GetValue(c);
					if (v is Object o) { if (map.TryGetValue(o, out Object m)) f.SetValue(c, m); }
					else if (v is Array arr)
					{
						Array copy = (Array)arr.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
						f.SetValue(c, copy);
					}
					else if (v != null && v.GetType().IsClass && v.GetType().IsSerializable && !(v is string) && !(v is Delegate) && !(v.GetType().Namespace ?? "").StartsWith("System"))
						f.SetValue(c, shallowCopy.Invoke(v, null));
					else if (v != null && v.GetType().IsGenericType && v.GetType().Namespace == "System.Collections.Generic")
					{
						object copy = Activator.CreateInstance(v.GetType(), v);
						if (copy is IList list)
							for (int i = 0; i < list.Count; i++)
								if (list[i] is Object e && map.TryGetValue(e, out Object m)) list[i] = m;
						f.SetValue(c, copy);
					}
				}
			}
		}

		internal static void LoadScene(string name) { pendingScene = name; }

		static void FlushScene()
		{
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (go.InScene && go.transform.parent == null && !go.keepOnLoad) DestroyTree(go);
			Scene old = activeScene;
			activeScene = new Scene(name);
			buildDepth++;
			try { SceneManager.FireLoaded(activeScene); }
			finally { buildDepth--; }
			FlushWake();
			SceneManager.FireChanged(old, activeScene);
		}
	}
}
