/*
 * Keeps this object at trnCam's position every frame and leaves its rotation untouched.
 */
using UnityEngine;

public class DirectionForCamEnviro : MonoBehaviour
{
    public GameObject trnCam;

    void Start()
    {

    }

    void Update()
    {
        transform.position = trnCam.transform.position;
    }
}
