/*
 * Waits one second after the loading scene starts, then switches to a gameplay scene chosen from
 * GameData. Training always loads SCENE_GAMEPLAY0. Otherwise, curLevel 0 to 12 picks the gameplay
 * scene with the same number.
 */
using UnityEngine;

public class LoadingController : MonoBehaviour {



	// Use this for initialization
	void Start () 
	{
			
			Invoke("OnStartLoading",1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnStartLoading()
	{
		if(GameData.gameData.isTraining)
		{
			GameManager.SwitchScene(Tags.SCENE_GAMEPLAY0);
		}
		else
		{
			// A curLevel outside 0 to 12 matches no case, so no switch happens and the loading
			// scene stays.
			switch(GameData.gameData.curLevel)
			{
				case 0:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY0);
					break;
				case 1:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY1);
					break;
				case 2:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY2);
					break;
				case 3:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY3);
					break;
				case 4:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY4);
					break;
				case 5:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY5);
					break;
				case 6:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY6);
					break;
				case 7:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY7);
					break;
				case 8:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY8);
					break;
				case 9:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY9);
					break;
				case 10:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY10);
					break;
				case 11:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY11);
					break;
				case 12:
					GameManager.SwitchScene(Tags.SCENE_GAMEPLAY12);
					break;
			}
			
		}
		// Cancels every pending Invoke on this behaviour, not only this one.
		CancelInvoke();
	}



}
