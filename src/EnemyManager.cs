using UnityEngine;
using System.Collections;

public class EnemyManager : MonoBehaviour
{	
	public EnemySpawnPt[] enemySpawnPt;              // The spawn points asked to spawn enemies.
	
	public float timeLoop = 0.3f;
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(UpdateLoop());
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	IEnumerator UpdateLoop()
	{
		// Runs every frame for the scene's lifetime; each spawn point gets timeLoop, not the frame
		// time.
		while(true){
			if(enemySpawnPt.Length > 0)
			{
				foreach(EnemySpawnPt esp in enemySpawnPt)
				{
					esp.SpawnEnemy(timeLoop);
				}
			}
			yield return null;
		}
	}
}
