/*
 * Drives a character's weapons for both the player and an AI companion: equipping the primary,
 * swapping to the secondary, reloading, firing and throwing grenades. Update only turns input or
 * targeting into request flags (shoot, reload, throwG), and FixedUpdate carries them out and
 * clears them, so a request made in a frame is acted on at the next physics step. For a companion,
 * Update instead runs a seek, lock and fire cycle: a countdown, a search of Enemy-tagged objects,
 * a timed lock and a delayed shot scheduled with Invoke. Ammo counts go to GamePlayController
 * after each change unless the character is a buddy.
 */
using UnityEngine;
using System.Linq;

public class PlayerAttack : MonoBehaviour {

	private static PlayerAttack instance = null;

    /// <summary>
    /// Lazy singleton: the first read searches the scene for a PlayerAttack and, if none exists,
    /// creates a bare GameObject carrying one. Unity's bool test on the cached reference also
    /// treats a destroyed component as missing, so it is looked up again.
    /// </summary>
    public static PlayerAttack Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(PlayerAttack)) as PlayerAttack;
                if (!instance)
                {
                    GameObject obj = new GameObject();
                    obj.name = "PlayerAttack";
                    instance = obj.AddComponent(typeof(PlayerAttack)) as PlayerAttack;
                }
            }
            return instance;
        }
    }

    public WeaponLauncher weapon;
	public WeaponLauncher grenade;
	/// <summary>
	/// Companion timings in seconds: delayTimeShoot is the wait between seeing a locked target and
	/// firing, timeLockTarget is how long a lock lasts, and timeReadySeek is the pause before
	/// searching again after a lock ends; timeLock and timeSeek are the running countdowns.
	/// </summary>
	public float delayTimeShoot = 2;
    /// <summary>
    /// A target is picked only within maxRangeShot but kept until it is farther than maxRangeFar,
    /// so with 50 and 60 an enemy at 55 is never chosen, yet a locked one that moves to 55 stays
    /// locked.
    /// </summary>
    public float maxRangeShot = 50;
    public float maxRangeFar = 60;
	public float timeLockTarget = 5;
	public float timeLock = 5;
	public float timeReadySeek = 3;
	public float timeSeek = 3;

	/// <summary>
	/// Request flags are set in Update and consumed in FixedUpdate. The throwing flag stays true
	/// from the start of a grenade throw until ThrowGrenade or AutoReadyThrow clears it, and it
	/// blocks new shots and throws meanwhile.
	/// </summary>
	private bool shoot;
	private bool delayShoot;
	public bool seek = true;
	public bool reload;
	private bool throwG;
	private bool throwing;
	private bool checkingReload;
	public bool playerHoldFire;

	private GamePlayController gpController;
	private MissionManager missionManager;
	private PlayerAnimation playerAnimation;
	private PlayerMovement playerMovement;
	private PlayerProfile playerProfile;
	private PlayerStat playerStat;
	public GameObject lockTarget;
	public string[] TargetTag;
	public GameObject[] objInRange;
	public GameObject[] objInRangeDis;

	/// <summary>
	/// 0 selects the primary slot (weaponPri) and 1 the secondary (weaponSec); WeaponUpdate flips
	/// it.
	/// </summary>
	public int weaponUse;
	public GameObject[] weaponInv;

	private bool bFlashLight;

	public GameObject AimPt;

	/// <summary>
	/// GamePlayController and MissionManager must exist in the scene, or these lookups throw before
	/// the rest of this component can run.
	/// </summary>
	void Awake () {
		gpController = FindObjectOfType< GamePlayController >().GetComponent< GamePlayController >();
		missionManager = FindObjectOfType<MissionManager>().GetComponent<MissionManager>();
		playerAnimation = GetComponent<PlayerAnimation>();
		playerMovement = GetComponent<PlayerMovement>();
		playerProfile = GetComponent<PlayerProfile>();
		playerStat = GetComponent<PlayerStat>();
	}

	/// <summary>
	/// Runs from Start, after every Awake, so PlayerProfile has already loaded weaponPri. For the
	/// player it hides the whole inventory, shows only the primary, makes it the active weapon,
	/// applies the stored flashlight state, sets the animator for the weapon class and sends
	/// grenade and gun ammo to the UI. The companion branch keeps the weapon already assigned and
	/// only applies the flashlight and animator.
	/// </summary>
	void WeaponInit()
    {
		if(!playerMovement.isFreind)
        {
            foreach (GameObject obj in weaponInv)
            {
                obj.SetActive(false);
            }
            weaponInv[playerProfile.weaponPri].SetActive(true);
            weapon = weaponInv[playerProfile.weaponPri].GetComponent<WeaponLauncher>();

            bFlashLight = gpController.initFlashlight;
            weapon.SetFlashLight(bFlashLight);

            switch (weapon.weaponType)
            {
                case WeaponLauncher.eWeaponType.Assault:
                    playerAnimation.UpdateAnimator_Assault();
                    break;
                case WeaponLauncher.eWeaponType.Rifle:
                    playerAnimation.UpdateAnimator_Rifle();
                    break;
                case WeaponLauncher.eWeaponType.Heavy:
                    playerAnimation.UpdateAnimator_Heavy();
                    break;
                case WeaponLauncher.eWeaponType.Rpg:
                    playerAnimation.UpdateAnimator_RPG();
                    break;
                default:
                    break;
            }

            gpController.InitGrenade(grenade.Ammo);
            gpController.InitGun(playerProfile.weaponPri, weapon.Ammo, weapon.AmmoMax);
        }else
        {
            bFlashLight = gpController.initFlashlight;
            weapon.SetFlashLight(bFlashLight);

            switch (weapon.weaponType)
            {
                case WeaponLauncher.eWeaponType.Assault:
                    playerAnimation.UpdateAnimator_Assault();
                    break;
                case WeaponLauncher.eWeaponType.Rifle:
                    playerAnimation.UpdateAnimator_Rifle();
                    break;
                case WeaponLauncher.eWeaponType.Heavy:
                    playerAnimation.UpdateAnimator_Heavy();
                    break;
                case WeaponLauncher.eWeaponType.Rpg:
                    playerAnimation.UpdateAnimator_RPG();
                    break;
                default:
                    break;
            }
        }
	}

	/// <summary>
	/// From weaponUse 0 the toggle gives 1, so the first swap selects weaponInv[weaponSec]. The
	/// bFlashLight state is reapplied so the new weapon matches the old one. The animator then
	/// switches to the weapon class, only the chosen weapon object is left active, and the UI gets
	/// the new ammo and slot.
	/// </summary>
	void WeaponUpdate()
	{
		weaponUse = (weaponUse == 0 ? 1 : 0);

		if(weaponUse == 0)
        {
            weapon = weaponInv[playerProfile.weaponPri].GetComponent<WeaponLauncher>();
            gpController.UpdateGun(weapon.Ammo, weapon.AmmoMax);
        }else
        {
            weapon = weaponInv[playerProfile.weaponSec].GetComponent<WeaponLauncher>();
            gpController.UpdateGun(weapon.Ammo, weapon.AmmoMax);
        }
        weapon.SetFlashLight(bFlashLight);

        switch (weapon.weaponType)
        {
            case WeaponLauncher.eWeaponType.Assault:
                playerAnimation.UpdateAnimator_Assault();
                break;
            case WeaponLauncher.eWeaponType.Rifle:
                playerAnimation.UpdateAnimator_Rifle();
                break;
            case WeaponLauncher.eWeaponType.Heavy:
                playerAnimation.UpdateAnimator_Heavy();
                break;
            case WeaponLauncher.eWeaponType.Rpg:
                playerAnimation.UpdateAnimator_RPG();
                break;
            default:
                break;
        }

        if (weaponUse == 0)
        {
            weaponInv[playerProfile.weaponSec].SetActive(false);
            weaponInv[playerProfile.weaponPri].SetActive(true);

            gpController.SwapGun(playerProfile.weaponPri);
        }else
        {
            weaponInv[playerProfile.weaponPri].SetActive(false);
            weaponInv[playerProfile.weaponSec].SetActive(true);

            gpController.SwapGun(playerProfile.weaponSec);
        }
    }

    void Start()
    {
        WeaponInit();
    }

    /// <summary>
    /// Sets the flashlight on the current weapon and remembers the state for later swaps.
    /// </summary>
    public void SetFlashlight(bool val)
    {
        bFlashLight = val;
        weapon.SetFlashLight(bFlashLight);
    }

	void Update () {
		if(!playerMovement.isFreind && !playerStat.isDie)
        {
            // A swap is allowed only while no reload is pending or running and Fire is not held,
            // and only when the two slots differ; with equal indices there is nothing to swap to.
            if (!reload && !weapon.Reloading && cInput.GetKeyDown("SwapGun") && !cInput.GetButton("Fire") && playerProfile.weaponPri != playerProfile.weaponSec)
            {
                WeaponUpdate();
            }


            if (!playerHoldFire)
            {
                //Reload
                if (!reload && !weapon.Reloading)
                {
                    // An RPG accepts the Reload key only while its Ammo is above 0, and
                    // FixedUpdate never starts an automatic reload for it at zero.
                    if (weapon.weaponType == WeaponLauncher.eWeaponType.Rpg)
                    {
                        if (weapon.Ammo > 0)
                        {
                            reload = cInput.GetKeyDown("Reload");
                        }
                    }
                    else
                    {
                        reload = cInput.GetKeyDown("Reload");
                    }
                }

                //Shooting
                if (!shoot && !weapon.Reloading && !throwing && !missionManager.isShowDialog)
                {
                    // GetButton stays true while Fire is held, so a shot is requested again in
                    // every frame after FixedUpdate clears the last one.
                    shoot = cInput.GetButton("Fire");
                }

                //Throwing grenade
                if (!throwG && !weapon.Reloading && !grenade.Throwing && !throwing && !shoot)
                {
                    throwG = cInput.GetKeyDown("ThrowGrenade");
                }
            }
        }else if (!playerStat.isDie)
        {
			// The companion is under direct order here: ShoottoPoint fires at the cursor unless
			// HoldFire is on.
			if(playerMovement.isAimTarget)
			{
				if (!shoot && !weapon.Reloading && !throwing && !playerMovement.isHoldFire) {
					shoot = cInput.GetButton("ShoottoPoint");
				}
			}else
			{
				if(seek && !playerMovement.isHoldFire)
				{
					// Counts timeSeek down before each search. Once it reaches 0 it stays there,
					// so the search repeats every frame until something locks.
					if(timeSeek > 0)
					{
						timeSeek -= Time.deltaTime;
					}
					else {
						objInRange = GameObject.FindGameObjectsWithTag("Enemy");

						if(objInRange.Length > 0)
						{
							// The list is sorted nearest first, so the loop below locks the
							// closest living enemy within maxRangeShot. Null entries and those
							// with currentHealth of 0 or less are passed over, and every
							// Enemy-tagged object is expected to carry EnemyStat.
							objInRange = objInRange.OrderBy( delegate ( GameObject enemy ) {
								return Vector3.Distance(transform.position, enemy.transform.position );
							} ).ToArray();

							if(!lockTarget)
							{
								float dist = 0;
								for( int i = 0; i < objInRange.Length; i++ )
								{
									if(objInRange[i] != null)
									{
										if(objInRange[i].GetComponent<EnemyStat>().currentHealth > 0)
										{
											dist = Vector3.Distance(objInRange[i].transform.position, transform.position);
											if(dist < maxRangeShot)
											{
												lockTarget = objInRange[i];
												seek = false;
												timeLock = timeLockTarget;
												break;
											}
										}
									}
								}
							}
						}
					}
				}else{
					if(lockTarget)
					{
						float dist = Vector3.Distance(lockTarget.transform.position, transform.position);
						// Each of these cases ends the lock the same way: the target moved beyond
						// maxRangeFar, HoldFire was switched on, the lock time ran out, or the
						// target's health fell to 0. The pending DelayShoot is cancelled, and the
						// search waits timeReadySeek again.
						if(dist > maxRangeFar || playerMovement.isHoldFire)
						{
							lockTarget = null;
							seek = true;
							objInRange = null;
							CancelInvoke("DelayShoot");
							delayShoot = false;
							timeSeek = timeReadySeek;
						}else
						{
							if(timeLock > 0)
							{
								timeLock -= Time.deltaTime;
								if(lockTarget)
								{
									if(lockTarget.GetComponent<EnemyStat>().currentHealth <= 0)
									{
										lockTarget = null;
										seek = true;
										objInRange = null;
										CancelInvoke("DelayShoot");
										delayShoot = false;
										timeSeek = timeReadySeek;
									}else
									{
										// Once the target is visible, a single DelayShoot is
										// scheduled, and delayShoot keeps later frames from
										// restarting the wait. With delayTimeShoot 2, the shot
										// comes 2 seconds after first sight and then repeats about
										// every 2 seconds while the lock lasts.
										if(VisibilityRay(lockTarget))
										{
											if(!shoot && !weapon.Reloading){
												if(!delayShoot)
												{
													CancelInvoke("DelayShoot");
													Invoke("DelayShoot", delayTimeShoot);
												}
												delayShoot = true;
											}
										}
									}
								}else
								{
									lockTarget = null;
									seek = true;
									objInRange = null;
									CancelInvoke("DelayShoot");
									delayShoot = false;
									timeSeek = timeReadySeek;
								}
							}else
							{
								lockTarget = null;
								seek = true;
								objInRange = null;
								CancelInvoke("DelayShoot");
								delayShoot = false;
								timeSeek = timeReadySeek;
							}
						}
					}else if(!seek)
					{
						// A locked target destroyed before its death was seen is lost the same way.
						lockTarget = null;
						seek = true;
						objInRange = null;
						CancelInvoke("DelayShoot");
						delayShoot = false;
						timeSeek = timeReadySeek;
					}
				}
			}
        }

		if (!playerStat.isDie)
		{
			// bFlashLight is read back from the weapon after the toggle, so WeaponUpdate carries
			// the state to the next weapon.
			if(cInput.GetKeyDown("Flashlight"))
			{
				weapon.ToggleFlashLight();
				bFlashLight = weapon.flashLight.enabled;
			}
		}
	}

	/// <summary>
	/// Called by Invoke. It turns the pending companion shot into a shoot request and lets the next
	/// visible frame schedule another.
	/// </summary>
	void DelayShoot()
	{
		shoot = true;
		delayShoot = false;
	}

	void SortDistance(GameObject[] obj)
	{
		
	}

	/// <summary>
	/// Aims from AimPt at a point 2 units above the target's position. It returns true only if that
	/// point is nearer than maxRangeFar and the first collider on the ray carries the Enemy tag;
	/// the hit is not compared with target itself. Any other first hit, or no hit, counts as
	/// blocked, and the coloured rays are debug lines only.
	/// </summary>
	bool VisibilityRay(GameObject target)
	{
		//Get Distance
		Vector3 rayDirection = target.transform.position + (Vector3.up * 2) - AimPt.transform.position;
		RaycastHit hit;
		if(rayDirection.magnitude < maxRangeFar)
		{
			//Fire Ray
			if(Physics.Raycast(AimPt.transform.position, rayDirection, out hit))
			{
				if(hit.collider.CompareTag("Enemy"))
				{
					Debug.DrawRay(AimPt.transform.position, rayDirection, Color.green);
					return true;
				}else
				{
					Debug.DrawRay(AimPt.transform.position, rayDirection, Color.red);
					return false;
				}
			}else
			{
				return false;
			}
		}else
		{
			return false;
		}

	}

	/// <summary>
	/// A shot refreshes the UI unless isBuddy and plays the shoot animation when the weapon reports
	/// bulletOut. At 0 ammo it queues a reload for every weapon type but the RPG, and that reload
	/// starts further down in this same call.
	/// </summary>
	void FixedUpdate () {
		//Shooting
		if (shoot) {
			weapon.Shoot(0);

			if(!playerStat.isBuddy)
            {
                gpController.UpdateGun(weapon.Ammo, weapon.AmmoMax);
            }

			if(weapon.bulletOut)
			{
				playerAnimation.UpdateAnimator_Shoot();
			}

			if (weapon.Ammo <= 0) {
				if (weapon.weaponType == WeaponLauncher.eWeaponType.Rpg) {

				} else {
					if (!reload) {
						reload = true;
					}
				}
			}
			shoot = false;
		}

		//Reload
		if (reload) {
			weapon.Reload ();
			playerAnimation.UpdateAnimator_Reload ();
			reload = false;
			// After Reload starts, checkingReload polls GetCompletedReload on each physics step
			// and refreshes the UI once it reports done.
			checkingReload = true;
		}

		if (checkingReload) {
			if (weapon.GetCompletedReload ()) {
				if(!playerStat.isBuddy)
                {
                    gpController.UpdateGun(weapon.Ammo, weapon.AmmoMax);
                }

				checkingReload = false;
			}
		}

		//Throw grenade
		if(throwG)
		{
			// A throw starts only when no grenade is being thrown and Ammo is above 0. The throw
			// animation plays, throwing blocks firing, and AutoReadyThrow clears it after 2
			// seconds even if ThrowGrenade never runs. Otherwise only the grenade count on the UI
			// is refreshed.
			if(!grenade.Throwing && grenade.Ammo > 0)
			{
				playerAnimation.UpdateAnimator_ThrowG ();
				throwG = false;
				throwing = true;
				CancelInvoke ("AutoReadyThrow");
				Invoke ("AutoReadyThrow", 2);
			} else {

				gpController.ThrowGrenade (grenade.Ammo);
				throwG = false;

			}
			
		}
	}

	public void RefreshUIWeapon()
	{
		gpController.ThrowGrenade(grenade.Ammo);
		gpController.UpdateGun(weapon.Ammo, weapon.AmmoMax);
	}

	void ThrowGrenade()
	{
		// Throw force grows with the distance from the cursor to the grenade's first launch point:
		// 5 units gives 5 × 20 = 100.
		float force = Vector3.Distance (playerMovement.objCursorTran.transform.position, grenade.MissileOuter[0].position ) * 20;

		grenade.Shoot(force);
		throwing = false;

		gpController.ThrowGrenade (grenade.Ammo);
	}

	void AutoReadyThrow()
	{
		throwing = false;
	}
}
