/*
 * Spawns random enemy prefabs as children of this point, one scheduled spawn at a time. SpawnEnemy
 * schedules SpawnEnemyLocal after timeLoop seconds only when prefabs exist, the player has
 * triggered the point, limitUnit is not 0, and the live count curUnit is below maxUnit.
 * isReadySpawn blocks further scheduling until that spawn happens. RemoveEnemy lowers the live
 * count.
 */
using UnityEngine;

public class EnemySpawnPt : MonoBehaviour
{
    public GameObject[] pfZombies;
    public int curUnit;
    public bool isPlayerTrigger;
    public bool isReadySpawn;
    public int limitUnit = 30;
    public int maxUnit = 10;
    // Start is called before the first frame update
    void Start()
    {
        isReadySpawn = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SpawnEnemy(float timeLoop)
    {
        if(pfZombies.Length > 0 && isPlayerTrigger)
        {
            // limitUnit is a lifetime budget reduced by each spawn; at 0 this point never spawns
            // again.
            if(limitUnit == 0)
            {
                return;
            }
            if(curUnit == maxUnit)
            {
                return;
            }
            if(curUnit < maxUnit && isReadySpawn)
            {
                Invoke("SpawnEnemyLocal", timeLoop);
                isReadySpawn = false;
            }
        }
    }

    public void RemoveEnemy()
    {
        curUnit -= 1;
    }

    private void SpawnEnemyLocal()
    {
        isReadySpawn = true;
        limitUnit -= 1;
        curUnit += 1;
        Instantiate(pfZombies[Random.Range(0, pfZombies.Length)],transform.position, Quaternion.identity, transform);
    }
}
