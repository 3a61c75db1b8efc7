/*
 * Holds the gameplay HUD and the session counters. On Start it sets the aim cursor, caches the
 * player's profile and stats, activates the chosen buddy and flags the final level. Other scripts
 * then call it to update the weapon and grenade labels, count kills and pickups, and look up the
 * buddy.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour {

	private PlayerProfile playerProfile;
	private PlayerStat playerStat;
	private PlayerStat buddyStat;
	
	public GameObject[] buddy;
	public GameObject objPlayer;
	public GameObject objGrenade;
	
	public UILabel lblGrenade;
	public Sprite[] spUIWeapon;
	
	public UI2DSprite spGun;
	public UILabel lblGun;
	
	private int kill = 0, money = 0;
	public UILabel lblDebug;
	
	public int missionMoney = 1000;
	
	public bool initFlashlight = true;
	
	#region Use this for initialization

    /// <summary>
    /// Awake overload for initialization.
    /// </summary>
    protected virtual void Awake() 
	{
		//Make Global variables here.
	}
	
	/// <summary>
	/// Start overload for initialization.
	/// </summary>
	protected virtual void Start ()
	{
		CursorManager.instance.SetCursorAim();	
		StopAllCoroutines();
		// The profile must be cached before InitBuddy runs, because InitBuddy reads its buddyID.
		playerProfile = objPlayer.GetComponent<PlayerProfile>();	
		playerStat = objPlayer.GetComponent<PlayerStat>();	
		InitBuddy();
		if(GameData.gameData.curLevel == GameData.gameData.maxLevel)
		{
			GameData.gameData.FinalLevel();
		}
	}
	#endregion
	
	#region Update is called once per frame

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected virtual void Update () 
	{
	}
	#endregion
	
	/// <summary>
	/// A buddyID of -1 or lower means no buddy. Otherwise the ID indexes buddy, so ID 2 activates
	/// buddy[2] and caches its PlayerStat.
	/// </summary>
	private void InitBuddy()
	{		
		if(playerProfile.buddyID > -1)
		{
			buddy[playerProfile.buddyID].SetActive(true);
			buddyStat = buddy[playerProfile.buddyID].GetComponent<PlayerStat>();
		}
		lblDebug.enabled = false;
	}
	
	public GameObject GetBuddyActive()
	{
		// Returns null rather than a dead or missing buddy, so callers need only one null check.
		if(playerProfile && buddyStat && playerProfile.buddyID > -1 && !buddyStat.isDie)
		{			
			return buddy[playerProfile.buddyID];
		}
		return null;
	}
	
	public GameObject GetBuddyObj()
	{
		// Needs the cache filled by InitBuddy, since it reads playerProfile and buddyStat
		// directly.
		if(playerProfile.buddyID > -1 && !buddyStat.isDie)
		{			
			return buddy[playerProfile.buddyID];
		}
		return null;
	}
	
	public void SwapGun(int id)
	{
		spGun.sprite2D =  spUIWeapon[id];
		// Rewinding and enabling both tweens replays the fade and the slide on every swap; InitGun
		// does neither.
		spGun.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		spGun.gameObject.GetComponent<TweenAlpha>().enabled = true;
		spGun.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		spGun.gameObject.GetComponent<TweenPosition>().enabled = true;
	}
	
	public void InitGrenade(int remaining)
	{
		lblGrenade.text =  "X " +remaining;
	}
	
	public void ThrowGrenade(int remaining)
	{
		lblGrenade.text = "X " +remaining;
		objGrenade.GetComponent<TweenAlpha>().ResetToBeginning();
		objGrenade.GetComponent<TweenAlpha>().enabled = true;
	}
	
	public void InitGun(int id, int remaining, int maxAmmo)
	{
		spGun.sprite2D =  spUIWeapon[id];
		// Shows the remaining ammo over capacity, so 12 and 30 give "12/30".
		lblGun.text = remaining +"/"+maxAmmo;
	}
	
	public void UpdateGun(int remaining, int maxAmmo)
	{
		lblGun.text = remaining +"/"+maxAmmo;
	}
	
	public void AddKill()
	{
		kill += 1;
	}
	
	public void AddMoney()
	{
		money += 1;
	}
	
	public int GetKills()
	{
		return kill;
	}
	
	public int GetMoney()
	{
		return money;
	}
	
	public int GetMissionMoney()
	{
		return missionMoney;
	}
	
}
