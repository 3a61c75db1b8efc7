/*
 * Spins the object about its local Z axis at (int)(30 × horizontal) degrees per second, once per
 * physics step.
 */
using UnityEngine;

public class FloatingPhysics : MonoBehaviour
{
    public float horizontal = 1;
    public float vertical = 1;

    void Start()
    {

    }

    void FixedUpdate()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * (int)(30 * horizontal));
    }
}
