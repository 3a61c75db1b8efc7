// Stand-in for the Unity engine (UnityEngine): Animator and Avatar. There is no animation graph: the
// Animator keeps its parameters (the damped SetFloat eases toward the value), layer weights by name, and a
// current state per layer that the host sets, so GetCurrentAnimatorStateInfo(layer).IsName can be answered.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Avatar : Object { }

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		public Avatar avatar;
		/// <summary>The controller's layers, by name; the host lists them.</summary>
		public List<string> layers = new List<string> { "Base Layer" };
		/// <summary>Host side: the state each layer is playing.</summary>
		public Dictionary<int, string> currentStates = new Dictionary<int, string>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<int, float> weights = new Dictionary<int, float>();
		HashSet<string> triggers = new HashSet<string>();

		public void SetFloat(string name, float value) { floats[name] = value; }
		/// <summary>Eases toward the value: a dampTime's worth of frames covers the way.</summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime)
		{
			float cur = GetFloat(name);
			floats[name] = dampTime <= 0 ? value : cur + (value - cur) * Mathf.Clamp01(deltaTime / dampTime);
		}
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		/// <summary>Host side: whether the trigger has been set and not reset.</summary>
		public bool IsTriggerSet(string name) { return triggers.Contains(name); }

		public int GetLayerIndex(string layerName) { return layers.IndexOf(layerName); }
		public void SetLayerWeight(int layerIndex, float weight) { if (layerIndex >= 0 && layerIndex < layers.Count) weights[layerIndex] = weight; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string s;
			return new AnimatorStateInfo(currentStates.TryGetValue(layerIndex, out s) ? s : "");
		}
	}
}
