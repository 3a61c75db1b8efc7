// Stand-in for a see-through (x-ray) asset: the game only enables or disables it.
using UnityEngine;

public class SeeThroughSystem : MonoBehaviour
{
}
