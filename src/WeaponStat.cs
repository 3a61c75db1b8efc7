/*
 * Holds four per-weapon values set in the Inspector.
 */
using UnityEngine;

public class WeaponStat : MonoBehaviour {

public float damage;
public float range;
public float firerate;
public float accuracy;

}
