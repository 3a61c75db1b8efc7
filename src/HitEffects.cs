/*
 * Only holds an Effect object reference; Start and Update do nothing.
 */
using UnityEngine;

public class HitEffects : MonoBehaviour {

    public GameObject Effect;
	void Start () {
       
	}
	
	void Update () {
        
    }
}
