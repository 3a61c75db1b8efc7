/*
 * Reports a win to MissionManager the first time a collider tagged Player enters this trigger.
 * isTrigger then blocks every later entry from reporting again.
 */
using UnityEngine;

public class GoalTrigger : MonoBehaviour
{
    private MissionManager missionManager;
    private Compass compass;
    private bool isTrigger;

    void Start()
    {
        missionManager = FindObjectOfType<MissionManager>().GetComponent<MissionManager>();
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (!isTrigger && other.tag == "Player")
        {
            missionManager.ShowWin();
            isTrigger = true;
        }
    }
}
