/*
 * Makes a trigger volume interactive. When the Player enters, it shows a prompt and uses the
 * InventoryManager's item list to decide whether interaction is allowed. Pressing the Interaction
 * input then acts by typeObject. A door or switch completes once and stops responding, while
 * supplies refill the stored player's weapons on every press. A switch also slides its linked door
 * and marks that door's own InteractManager as completed.
 */
using UnityEngine;

public class InteractManager : MonoBehaviour {

	/// <summary>
	/// None, and any value not handled in the switch, does nothing in Update.
	/// </summary>
	public enum eTypeObject
	{
		None = 0,
		Door,
		Switch_Door,
		Supplies
	}
	
	public eTypeObject typeObject = eTypeObject.None;
	public UILabel lblDetail;
	
	public string requiredItem;
	private InventoryManager inventoryManager;
	
	private bool isInteract = false;
	public AutoLocalization.LocalizedTextKey txtCanInteractItem;
	public string txtCanNotInteractItem;
	
	private bool isCanInteract = false, bCompleted = false;
	public GameObject DoorObj;
	
	GameObject objPlayer;
			
	// Use this for initialization
	void Start () 
	{
		// Takes the first loaded InventoryManager in the scene; its Items list decides the
		// required-item check.
		inventoryManager = FindObjectOfType<InventoryManager>().GetComponent<InventoryManager>();
		lblDetail.enabled = false;
	}

	// Update is called once per frame
	void Update () 
	{
		// All three flags must hold: the player is inside, any required item is carried, and the
		// object is not yet completed.
		if(cInput.GetKeyDown("Interaction") && isInteract && isCanInteract && !bCompleted)
		{
			switch(typeObject)
			{
				case eTypeObject.Door:
					// A Door only completes and hides its prompt; nothing moves.
					bCompleted = true;
					lblDetail.enabled = false;
					break;
				case eTypeObject.Switch_Door:
					bCompleted = true;
					lblDetail.enabled = false;
					SlidingDoor();
					break;
				case eTypeObject.Supplies:
					// Supplies never set bCompleted, so the player can refill on every press while
					// inside.
					RefillSupplies(objPlayer);
					break;
				default:
					break;
			}
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Player" && !bCompleted)
		{
			lblDetail.enabled = true;
			isInteract = true;
			// An empty requiredItem means no item is needed.
			if(requiredItem != string.Empty)
			{
				if(inventoryManager.ChkRequired(requiredItem))
				{
					lblDetail.GetComponent<AutoLocalization.TextLocalizer>().Key = txtCanInteractItem;
					lblDetail.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI();
					isCanInteract = true;	
				}
				else
				{
					// The blocked message is written as plain text, not through the localizer key.
					lblDetail.text = txtCanNotInteractItem;
					isCanInteract = false;
				}
			}
			else 
			{
				lblDetail.GetComponent<AutoLocalization.TextLocalizer>().Key = txtCanInteractItem;
				lblDetail.GetComponent<AutoLocalization.TextLocalizer>().UpdateUI();
				isCanInteract = true;	
			}
			// Kept for RefillSupplies, which acts on whichever player entered last.
			objPlayer = other.gameObject;
		}
	}
	
	void OnTriggerExit(Collider other) 
	{
		// Exit hides the prompt whatever the state. After completion, re-entering shows nothing,
		// because OnTriggerEnter checks bCompleted.
		if(other.tag == "Player")
		{
			lblDetail.enabled = false;
			isInteract = false;
			isCanInteract = false;			
		}
	}
	
	void SlidingDoor()
	{
		if(DoorObj)
		{
			// The tween is enabled and then rewound, so it runs from its start position.
			DoorObj.GetComponent<TweenPosition>().enabled = true;
			DoorObj.GetComponent<TweenPosition>().ResetToBeginning();
			// Completing the door's own InteractManager stops its trigger from offering a prompt
			// later.
			DoorObj.GetComponent<InteractManager>().lblDetail.enabled = false;
			DoorObj.GetComponent<InteractManager>().bCompleted = true;
			// Play Sound.
			AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundOpenGate, AudioManager.audioManager.sfxVolume);
		}
	}
	
	/// <summary>
	/// Fills every WeaponLauncher under the player, then the carried primary and secondary weapons
	/// (weaponInv indexed by the profile's weaponPri and weaponSec, as PlayerAttack draws them).
	/// </summary>
	void RefillSupplies(GameObject player)
	{
		//Refill Secondary Weapons.
		WeaponLauncher[] objLaunch = player.GetComponentsInChildren<WeaponLauncher>();
		
		foreach(WeaponLauncher wl in objLaunch)
		{
			wl.Ammo = wl.AmmoMax;
		}
		
		//Refill Primary Weapons.
		WeaponLauncher primaryWeapon = player.GetComponent<PlayerAttack>().weaponInv[player.GetComponent<PlayerProfile>().weaponPri].GetComponent<WeaponLauncher>();	
		primaryWeapon.Ammo = primaryWeapon.AmmoMax;
		
		WeaponLauncher secondaryWeapon = player.GetComponent<PlayerAttack>().weaponInv[player.GetComponent<PlayerProfile>().weaponSec].GetComponent<WeaponLauncher>();
		secondaryWeapon.Ammo = secondaryWeapon.AmmoMax;
		
		// RefreshUIWeapon runs last, after every ammo value has been set.
		player.GetComponent<PlayerAttack>().playerHoldFire = false;
		player.GetComponent<PlayerAttack>().reload = true;
		player.GetComponent<PlayerAttack>().RefreshUIWeapon();
	}
}
