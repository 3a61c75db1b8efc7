using UnityEngine;

public class ZoneTrigger : MonoBehaviour {

	public EnemySpawnPt[] enemySpawnPt;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Set every physics step while the player stays inside and cleared on exit.
	/// </summary>
	void OnTriggerStay(Collider other) {
	
		if (other.tag == "Player") {
		
			foreach (var item in enemySpawnPt) {
			
				item.isPlayerTrigger = true;
			}
		}
	}

	void OnTriggerExit(Collider other) {
	
		if (other.tag == "Player") {
		
			foreach (var item in enemySpawnPt) {
			
				item.isPlayerTrigger = false;
			}
		}

	}
}
