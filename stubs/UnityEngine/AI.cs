// Stand-in for the Unity engine (UnityEngine.AI): navigation on the flat floor (y = 0). An agent walks
// straight toward its destination at its speed each frame, turning to face its way, and stops within
// stoppingDistance. Paths are found at once, so pathPending is always false.
using System;

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
		public float distance;
		public bool hit;
	}

	public static class NavMesh
	{
		public static int pathfindingIterationsPerFrame = 100;
		public const int AllAreas = -1;

		/// <summary>The point on the floor below or above the source, if the floor is within maxDistance of it.</summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z), distance = Math.Abs(sourcePosition.y) };
			hit.hit = hit.distance <= maxDistance;
			if (!hit.hit) hit.position = Vector3.zero;
			return hit.hit;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public int avoidancePriority = 50;
		public bool isStopped, updateRotation = true;
		public Vector3 velocity;
		Vector3 dest;
		bool hasDestination;

		public bool pathPending { get { return false; } }
		public Vector3 destination
		{
			get { return hasDestination ? dest : transform.position; }
			set { dest = new Vector3(value.x, 0f, value.z); hasDestination = true; }
		}
		/// <summary>Distance left along the floor to the destination, 0 with no path.</summary>
		public float remainingDistance
		{
			get
			{
				if (!hasDestination) return 0f;
				Vector3 p = transform.position;
				return new Vector2(dest.x - p.x, dest.z - p.z).magnitude;
			}
		}
		public void ResetPath() { hasDestination = false; velocity = Vector3.zero; }
		public bool Warp(Vector3 newPosition)
		{
			transform.position = new Vector3(newPosition.x, 0f, newPosition.z);
			ResetPath();
			return true;
		}

		internal void Tick(float dt)
		{
			if (!hasDestination || isStopped) { velocity = Vector3.zero; return; }
			Vector3 p = transform.position;
			Vector3 to = new Vector3(dest.x - p.x, 0f, dest.z - p.z);
			float dist = to.magnitude;
			if (dist <= stoppingDistance || dist < 1e-4f) { velocity = Vector3.zero; return; }
			Vector3 dir = to / dist;
			float step = Math.Min(speed * dt, dist);
			transform.position = step >= dist ? dest : new Vector3(p.x + dir.x * step, 0f, p.z + dir.z * step);
			velocity = dir * speed;
			if (updateRotation) transform.rotation = Quaternion.LookRotation(dir);
		}
	}
}
