/*
 * Turns an enemy's death into a mission objective. SendKillToObjective records itemName with
 * MissionManager and hides the minimap point if the object has one. When bDropItem is set, it also
 * releases a held item.
 */
using UnityEngine;

public class KillObjective : MonoBehaviour {


	public string itemName;

	EnemyStat 			enemyStat;
	MissionManager 		missionManager;
	
	bool 	bCompleted=false;
	public bool bDropItem=false;

	public GameObject ItemDrop;
		public UILabel lblText;


	// Use this for initialization
	void Start () {
	
		enemyStat 		= GetComponent<EnemyStat>();
		missionManager  = FindObjectOfType<MissionManager>().GetComponent<MissionManager>();

		// The dropped item's label stays hidden until DropItem runs.
		if (bDropItem)
			lblText.enabled=false;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SendKillToObjective()
	{

		bCompleted = true;

		if (bDropItem)
			DropItem();


		MinimapPoint minipoint = GetComponent<MinimapPoint>();
		if (minipoint)
			minipoint.HidePoint();

		missionManager.AddCompleted(itemName);
	}


	public void DropItem()
	{

		if (bDropItem)
		{
			ItemDrop.SetActive(true);
			// Unparenting keeps the item in the world independent of this enemy.
			ItemDrop.transform.parent=null;
			lblText.enabled=true;
		}

	}






}
