// Stand-in for the iTween package's path component: named lists of points.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A named path; registered by name while enabled so GetPath(name) finds its nodes.</summary>
public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	private static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
	private string registeredName;

	void OnEnable()
	{
		if (pathName == null)
			return;
		registeredName = pathName;
		paths[registeredName] = this;
	}

	void OnDisable()
	{
		iTweenPath p;
		if (registeredName != null && paths.TryGetValue(registeredName, out p) && p == this)
			paths.Remove(registeredName);
		registeredName = null;
	}

	/// <summary>The nodes of the enabled path with that name, or null when there is none.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath p;
		if (requestedName != null && paths.TryGetValue(requestedName, out p) && p != null)
			return p.nodes.ToArray();
		return null;
	}
}
