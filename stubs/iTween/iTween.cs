// Stand-in for the iTween package: moving an object along a path of points, eased.
using UnityEngine;

/// <summary>
/// Moves its object along a path of points over a time after a delay, by distance along the
/// polyline, eased; removes itself at the end. Added by gameObject.MoveTo(...).
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutSine
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	public enum NotificationType
	{
		never,
		onlyInEditor
	}

	public Vector3[] path;
	public float time;
	public float delay;
	public EaseType easeType = EaseType.linear;

	private float elapsed;

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;

		float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		transform.position = PointAt(path, Ease(easeType, t));

		if (t >= 1f)
			Destroy(this);
	}

	/// <summary>The eased value of t (0 to 1) for the ease type.</summary>
	public static float Ease(EaseType type, float t)
	{
		return type == EaseType.easeOutSine ? Mathf.Sin(t * Mathf.PI / 2f) : t;
	}

	/// <summary>The point at fraction f (0 to 1) of the polyline's length.</summary>
	public static Vector3 PointAt(Vector3[] points, float f)
	{
		if (points.Length == 1)
			return points[0];

		float length = 0f;
		for (int i = 1; i < points.Length; i++)
			length += Vector3.Distance(points[i - 1], points[i]);

		float left = Mathf.Clamp01(f) * length;
		for (int i = 1; i < points.Length; i++)
		{
			float seg = Vector3.Distance(points[i - 1], points[i]);
			if (left <= seg && seg > 0f)
				return Vector3.Lerp(points[i - 1], points[i], left / seg);
			left -= seg;
		}
		return points[points.Length - 1];
	}
}

public static class iTweenExtensions
{
	/// <summary>
	/// Moves the object along the path's points over time seconds after delay seconds, eased.
	/// A null or empty path logs an error and does nothing.
	/// </summary>
	public static void MoveTo(this GameObject go, Vector3[] path, float time, float delay, iTween.EaseType easeType)
	{
		if (path == null || path.Length == 0)
		{
			Debug.LogError("iTween.MoveTo: no path points");
			return;
		}

		iTween tween = go.AddComponent<iTween>();
		tween.path = (Vector3[])path.Clone();
		tween.time = time;
		tween.delay = delay;
		tween.easeType = easeType;
	}
}
