/*
 * Keeps a list of collected item names and handles pickups. Money adds to the GamePlayController's
 * count, and health packs heal the player and a living buddy by 50. The other handlers record the
 * item's name and hide its minimap point. ChkRequired answers InteractManager's required-item
 * checks against that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryManager : MonoBehaviour {
	
	private GamePlayController gpController;
	
	public List<string> Items = new List<string>();
	
	// Use this for initialization
	void Start () 
	{
		// The GamePlayController must sit on this same GameObject.
		gpController = GetComponent<GamePlayController>();		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void GetMoney(GameObject obj, string ItemName)
	{
		gpController.AddMoney();
		Destroy(obj);
	}
	
	public void GetHealthPack(GameObject obj, string ItemName)
	{
		//Enable with buddy.
		GameObject objBuddy = gpController.GetBuddyObj();
		// GetBuddyObj returns null with no buddy or a dead one, so only the player is healed.
		if(objBuddy)
		{
			objBuddy.GetComponent<PlayerStat>().IncHealth(50);
		}
		
		GameObject objPlayer = gpController.objPlayer;
		if(objPlayer)
		{
			objPlayer.GetComponent<PlayerStat>().IncHealth(50);
		}			
		
		Destroy(obj);
	}
	
	public void GetItem(GameObject obj, string ItemName)
	{
		Items.Add(ItemName); 
		
		// Destroy takes effect at the end of the frame, so the MinimapPoint lookup below still
		// finds the component.
		Destroy(obj); 
		
		MinimapPoint minimapPoint = obj.GetComponent<MinimapPoint>();
		if(minimapPoint)
		{
			minimapPoint.HidePoint();
		}
	}
	
	public void BurnItem(GameObject obj, string ItemName)
	{
		// Names may repeat in the list; ChkRequired needs only one match.
		Items.Add(ItemName); 
		
		// The fire is spawned as a child of the item, which is kept rather than destroyed.
		Instantiate(obj.GetComponent<ItemManager>().objFire,obj.transform.position, obj.transform.rotation, obj.transform);
		
		MinimapPoint minimapPoint = obj.GetComponent<MinimapPoint>();
		if(minimapPoint)
		{
			minimapPoint.HidePoint();
		}
	}
	
	public void InterActItem(GameObject obj, string ItemName)
	{
		Items.Add(ItemName); 
		
		MinimapPoint minimapPoint = obj.GetComponent<MinimapPoint>();
		if(minimapPoint)
		{
			minimapPoint.HidePoint();
		}
	}
	
	public void HelpHostage(GameObject obj, string ItemName)
	{
		Items.Add(ItemName); 
		obj.GetComponent<Hostage>().Safe();		
		
		MinimapPoint minimapPoint = obj.GetComponent<MinimapPoint>();
		if(minimapPoint)
		{
			minimapPoint.HidePoint();
		}
	}

	
	public bool ChkRequired(string ItemName)
	{
		if(Items.Contains(ItemName))
		{
			return true;			
		}
		return false;
	}	
}
