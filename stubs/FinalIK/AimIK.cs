// Stand-in for the FinalIK package: the aim solver component; the game only sets its target.
using UnityEngine;

namespace RootMotion.FinalIK
{
	/// <summary>Aim solver settings; target is what the aim points at.</summary>
	[System.Serializable]
	public class IKSolverAim
	{
		public Transform target;
	}

	public class AimIK : MonoBehaviour
	{
		public IKSolverAim solver = new IKSolverAim();
	}
}
