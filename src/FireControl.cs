/*
 * Flickers this object's Light by picking a new random range and intensity every 0.1 seconds,
 * starting immediately.
 */
using UnityEngine;

public class FireControl : MonoBehaviour
{
    Light fireLight;
    
    void Start()
    {
        fireLight = GetComponent<Light>();
        InvokeRepeating("RandomFire", 0f, 0.1f);
    }

    void Update()
    {

    }

    void RandomFire()
    {
        fireLight.range = Random.Range(6, 7);
        fireLight.intensity = Random.Range(5, 7);
    }
}
