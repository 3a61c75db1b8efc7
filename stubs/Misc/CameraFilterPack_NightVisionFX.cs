// Stand-in for a camera filter asset's night vision effect: only referenced by the game.
using UnityEngine;

public class CameraFilterPack_NightVisionFX : MonoBehaviour
{
}
