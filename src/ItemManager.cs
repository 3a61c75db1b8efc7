/*
 * Makes a scene object interactable. When the player enters its sphere trigger, a label shows
 * whether the interaction is allowed. Pressing the "Interaction" input then performs a
 * type-specific action once. OnTriggerEnter and OnTriggerExit set isInteract and isCanGetItem,
 * which Update reads each frame together with bCompleted. Each action calls an InventoryManager
 * method, usually reports itemName to MissionManager.AddCompleted, and plays a sound. Afterwards
 * the label and the SphereCollider are disabled so the object cannot be used again.
 */
using UnityEngine;
using AutoLocalization;

public class ItemManager : MonoBehaviour
{

    /// <summary>
    /// Selects which branch of Update runs. Robot and Cyborg have no case there, so they fall to
    /// default and an interaction with them does nothing.
    /// </summary>
    public enum eTypeItem
    {
        Doc,
        Body,
        MoneyBag,
        Robot,
        BrokenAPC,
        Radio,
        Heli_Pad,
        Map,
        Computer,
        Water,
        Cyborg,
        Heli,
        FuelCan,
        Soldier,
        Hostage,
        HealthPack
    }

	public eTypeItem 		typeItem;
	/// <summary>
	/// Passed both to InventoryManager and to MissionManager.AddCompleted, so it is the name that
	/// mission progress is recorded under.
	/// </summary>
	public string 			itemName;
	
	public UILabel			lblDetail;
	/// <summary>
	/// When not equal to string.Empty, OnTriggerEnter passes it to InventoryManager.ChkRequired. An
	/// empty string means the interaction has no requirement.
	/// </summary>
	public string			requiredItem;
    public GameObject       objFire;

	MissionManager			missionManager;
	InventoryManager		inventoryManager;
	
	SphereCollider 			sphereCollider;
	/// <summary>
	/// True only while a collider tagged "Player" is inside the trigger.
	/// </summary>
	bool 				isInteract;

	/// <summary>
	/// A localization key applied through TextLocalizer, while the "cannot interact" text below is
	/// written straight into the label.
	/// </summary>
	public LocalizedTextKey txtCanInteractItem;
	public string			txtCanNotInteractItem;

	/// <summary>
	/// Result of the requirement check, made once when the player enters. It is not rechecked while
	/// the player stays inside, so gaining the required item there only enables the interaction
	/// after leaving and entering again.
	/// </summary>
	bool 				isCanGetItem;


	/// <summary>
	/// Set by the first successful interaction. It then blocks every Update branch and stops
	/// OnTriggerEnter from showing the label again.
	/// </summary>
	bool 	bCompleted=false;

	// Use this for initialization
	void Start () {
		// OnTriggerEnter relies on this InventoryManager reference for the requirement check, so
		// it is looked up before any interaction.
		missionManager 	 = FindObjectOfType<MissionManager>().GetComponent<MissionManager>();
		inventoryManager = FindObjectOfType<InventoryManager>().GetComponent<InventoryManager>();
		sphereCollider   = this.GetComponent<SphereCollider>();
	
		// The label stays hidden until the player enters the trigger.
		lblDetail.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {


		// Every case uses the same guard: the key went down this frame, the player is inside, the
		// requirement is met, and the item is not yet completed. GetKeyDown is true only on the
		// press frame, so holding the key does not repeat the action.
		switch (typeItem) {
				case eTypeItem.Doc:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								inventoryManager.GetItem (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
								missionManager.AddCompleted (itemName);
                        // Doc is the only type that also reports DiscoveredRS to GameData.
                        GameData.gameData.DiscoveredRS();

                        AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Doc, AudioManager.audioManager.sfxVolume);
                        
						}
						break;
				case eTypeItem.Body:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								// Body goes through BurnItem instead of GetItem.
								inventoryManager.BurnItem (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
								missionManager.AddCompleted (itemName);

                    		AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Burn, AudioManager.audioManager.sfxVolume);
                            
						}
						break;
				// MoneyBag and HealthPack never call AddCompleted, so collecting them does not
				// count toward mission goals.
				case eTypeItem.MoneyBag:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								inventoryManager.GetMoney (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;


                              AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Money, AudioManager.audioManager.sfxVolume);
						}
						break;
				case eTypeItem.HealthPack:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								// HealthPack goes through GetHealthPack.
								inventoryManager.GetHealthPack (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
                            AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Health, AudioManager.audioManager.sfxVolume);
						}
						break;
				case eTypeItem.BrokenAPC:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								// BrokenAPC, Heli_Pad, Heli, Computer and Soldier use
								// InterActItem. Doc, Radio, Map, Water and FuelCan use GetItem.
								inventoryManager.InterActItem (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
								missionManager.AddCompleted (itemName);
                            AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Chk, AudioManager.audioManager.sfxVolume);
						}
						break;
				case eTypeItem.Radio:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								inventoryManager.GetItem (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
								missionManager.AddCompleted (itemName);
                            AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Radio, AudioManager.audioManager.sfxVolume);
						}
						break;
				case eTypeItem.Heli_Pad:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								inventoryManager.InterActItem (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
								missionManager.AddCompleted (itemName);

                            AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Chk, AudioManager.audioManager.sfxVolume);

						}
						break;
				case eTypeItem.Heli:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								inventoryManager.InterActItem (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
						
								// The last point is stored before AddCompleted, so anything that
								// runs on completion already sees the helicopter position.
								missionManager.vecGetLastPoint = transform.position;
								missionManager.AddCompleted (itemName);

						// Heli additionally calls LuckyMan, after the completion has been
						// recorded.
						GameData.gameData.LuckyMan();
                            AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Chk, AudioManager.audioManager.sfxVolume);

						}
						break;
				case eTypeItem.Map:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								inventoryManager.GetItem (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
								missionManager.AddCompleted (itemName);
							   AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Map, AudioManager.audioManager.sfxVolume);
						}
						break;
				case eTypeItem.Computer:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								inventoryManager.InterActItem (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
								missionManager.AddCompleted (itemName);
							AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Com, AudioManager.audioManager.sfxVolume);
						}
						break;
				case eTypeItem.Water:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								inventoryManager.GetItem (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
								missionManager.AddCompleted (itemName);
							AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Water, AudioManager.audioManager.sfxVolume);
						}
						break;
				case eTypeItem.FuelCan:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								inventoryManager.GetItem (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
								missionManager.AddCompleted (itemName);
							AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Fuel, AudioManager.audioManager.sfxVolume);
						}
						break;
				case eTypeItem.Soldier:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								inventoryManager.InterActItem (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
								missionManager.AddCompleted (itemName);
							AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Item, AudioManager.audioManager.sfxVolume);

						}
						break;
				case eTypeItem.Hostage:
						if (cInput.GetKeyDown ("Interaction") && isInteract && isCanGetItem && !bCompleted) {
								// Hostage goes through HelpHostage.
								inventoryManager.HelpHostage (this.gameObject, itemName);
								bCompleted = true;
								lblDetail.enabled = false;
								sphereCollider.enabled = false;
								missionManager.AddCompleted (itemName);
							AudioManager.audioManager.audioSourceUIFX.PlayOneShot(AudioManager.audioManager.SoundAct_Host, AudioManager.audioManager.sfxVolume);

						}
						break;
		default:
			break;
		}

	}

	/// <summary>
	/// Only a collider tagged "Player" counts, and only before completion. Example: with
	/// requiredItem set and ChkRequired returning false, the label shows txtCanNotInteractItem and
	/// isCanGetItem stays false. Update's guard then fails even though isInteract is true.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && !bCompleted)
		{
			lblDetail.enabled = true;
			isInteract = true;
			
			if (requiredItem != string.Empty)
			{
				if (inventoryManager.ChkRequired(requiredItem))
				{
					// Setting the key and then calling UpdateUI refreshes the label text in the
					// current language.
					lblDetail.GetComponent<TextLocalizer>().Key = txtCanInteractItem;
					lblDetail.GetComponent<TextLocalizer>().UpdateUI();
					isCanGetItem = true;
				}
				else
				{
					lblDetail.text = txtCanNotInteractItem;
					isCanGetItem = false;
				}
			}
			else
			{
				// With no requirement, the interaction is always allowed on entry.
				lblDetail.GetComponent<TextLocalizer>().Key = txtCanInteractItem;
				lblDetail.GetComponent<TextLocalizer>().UpdateUI();
				isCanGetItem = true;
			}
		}
	}

	/// <summary>
	/// Clears both flags, so a key press after leaving the trigger does nothing.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			lblDetail.enabled = false;
			isInteract = false;
			isCanGetItem = false;
		}
	}




}
