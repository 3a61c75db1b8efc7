/*
 * Once ShowCompass has run, this object follows the player and points toward a goal. Each frame it
 * snaps to trnPlayer's position, turns to face objGoal and toggles objEasyDecal by distance.
 * Nothing moves while objGoal is unset.
 */
using UnityEngine;

public class Compass : MonoBehaviour
{
    private MissionManager missionManager;
    public GameObject objGoal;
    public Transform trnPlayer;
    private bool isShowCompass;
    public GameObject objEasyDecal;

    void Start()
    {
        missionManager = FindObjectOfType<MissionManager>().GetComponent<MissionManager>();
    }

    void Update()
    {
        if (gameObject.activeSelf)
        {
            if (isShowCompass)
            {
                if (objGoal)
                {
                    transform.position = trnPlayer.position;
                    transform.LookAt(objGoal.transform);
                    // Distance is measured from the player position just copied, so more than 10
                    // units shows the decal: at 12 it shows, at 10 or 8 it hides.
                    if (Vector3.Distance(transform.position, objGoal.transform.position) > 10f)
                    {
                        objEasyDecal.SetActive(true);
                    }
                    else
                    {
                        objEasyDecal.SetActive(false);
                    }
                }
            }
        }
    }

    public void ShowCompass()
    {
        gameObject.SetActive(true);
        isShowCompass = true;
    }
}
