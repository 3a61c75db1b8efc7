/*
 * Tracks a character's health and drives its health bar, hit reaction and death. ApplyDamage
 * lowers Health, refreshes the bar and calls TakeDamage, which plays the hit animation and flees,
 * or at zero or below clamps Health, disables the collider and calls Die. The cached components
 * come from Start, so it must run first.
 */
using UnityEngine;

public class PlayerStat : MonoBehaviour {
	public float maxHealth = 100.0f, Health = 100.0f;
	private PlayerAnimation playerAnimation;
	private MissionManager missionManager;
	private PlayerProfile playerProfile;
	private PlayerAttack playerAttack;
	private PlayerMovement playerMovement;
	public bool isDie;

	public CapsuleCollider coll;

	public UIProgressBar pbHealth;
	public TweenAlpha tweenAlpha;

	public bool isBuddy;

	void Start () {
		playerAnimation = GetComponent<PlayerAnimation> ();
		missionManager  = FindObjectOfType<MissionManager> ().GetComponent<MissionManager> ();
		playerProfile   = FindObjectOfType<PlayerProfile> ().GetComponent<PlayerProfile>();
		playerAttack    = GetComponent<PlayerAttack> ();
		playerMovement  = GetComponent<PlayerMovement>();
	}

	void Update () {
		
	}

	public void TakeDamage() {
		if (Health > 0) {
			playerAnimation.UpdateAnimator_TakeDamage();
			playerMovement.Flee ();
		} else {
			Health = 0;
			coll.enabled = false;
			Die ();
		}
	}

	/// <summary>
	/// Example: Health 30, damage 40 gives -10 here; TakeDamage then clamps it to 0 and the
	/// character dies.
	/// </summary>
	public void ApplyDamage(int damage) {
		Health -= damage;
		pbHealth.value = Health / maxHealth;
		if (Health > 0) {
			tweenAlpha.ResetToBeginning();
			tweenAlpha.enabled = true;
		}
		
		TakeDamage();
	}

	public void IncHealth(int val) {
		Health += val;
		if (Health > maxHealth) {
			Health = maxHealth;
		}
		pbHealth.value = Health / maxHealth;
		if (Health > 0) {
			tweenAlpha.ResetToBeginning();
			tweenAlpha.enabled = true;
		}
	}

	public void UpdateUIBar() {
		pbHealth.value = Health / maxHealth;
		if (Health > 0) {
			tweenAlpha.ResetToBeginning();
			tweenAlpha.enabled = true;
		}
	}
	
	/// <summary>
	/// Only non-buddy deaths show the lose dialog, three seconds later through Invoke by method
	/// name; a buddy's death goes to PlayerProfile instead.
	/// </summary>
	public void Die() {
		isDie = true;
		playerAnimation.UpdateAnimator_Die();
		playerAttack.SetFlashlight(false);
		if (!isBuddy){
			Invoke ("DelayDialog", 3f);
		}else {
			playerProfile.LoseBuddy();
		}
	}

	void DelayDialog() {
		missionManager.ShowLose();
	}
}
