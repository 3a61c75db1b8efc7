// Stand-in for the Unity engine (UnityEngine): Object with Unity's null semantics, GameObject, Component,
// Behaviour and MonoBehaviour. Creation, activation, destruction and messages go through Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal Object CloneRaw() { Object o = (Object)MemberwiseClone(); o.id = ++nextId; o.destroyed = false; return o; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		/// <summary>A destroyed object tests false and equals null, as in Unity.</summary>
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			return la && lb ? ReferenceEquals(a, b) : la == lb;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Compares references only, so a destroyed object does not Equals null here, while Unity's
		/// Equals uses the same alive-aware test as ==.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Destroyed at the end of the frame, or after t seconds.</summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
		public static void DestroyObject(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) { Engine.KeepOnLoad(target); }

		public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original, null, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Engine.Instantiate(original, null, null, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Engine.Instantiate(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Engine.Instantiate(original, position, rotation, parent); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.SceneObjects(type, false)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Engine.SceneObjects(typeof(T), false)) list.Add((T)o);
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool prefab;       // kept out of the scene by the host
		internal bool keepOnLoad;   // DontDestroyOnLoad
		readonly Transform trans;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.owner = this;
			components.Add(trans);
			Engine.Register(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
		/// <summary>In the scene: not destroyed and not under a prefab the host keeps out of it.</summary>
		internal bool InScene { get { return !destroyed && !trans.root.gameObject.prefab; } }

		public void SetActive(bool value) { Engine.SetActive(this, value); }
		/// <summary>
		/// A plain string comparison: a tag that is not defined just gives false, where Unity
		/// reports an error.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
			foreach (Transform child in go.trans.children.ToArray()) Collect(child.gameObject, includeInactive, list);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = trans; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		/// <summary>Calls the named method, public or private, on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb) Engine.Call(mb, methodName, value == null ? new object[0] : new[] { value });
		}

		/// <summary>
		/// Matches the object's own name only; a name with slashes is not read as a hierarchy path
		/// here, as it is in Unity's Find.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.LiveObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects()) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string t) { return owner.tag == t; }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, enabledCalled, started;
		public bool enabled { get { return isEnabled; } set { if (isEnabled != value) { isEnabled = value; Engine.EnabledChanged(this); } } }
		public bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		/// <summary>Stops only the very enumerator passed; a new enumerator of the same method stops nothing.</summary>
		public void StopCoroutine(IEnumerator routine) { Engine.coroutines.RemoveAll(c => c.owner == this && ReferenceEquals(c.routine, routine)); }
		public void StopCoroutine(Coroutine routine) { Engine.coroutines.Remove(routine); }
		public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartCoroutine(this, methodName, value); }
		public void StopCoroutine(string methodName) { Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName); }
		public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal float resumeAt;
		internal int lastFrame;
	}
}
