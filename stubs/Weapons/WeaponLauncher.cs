// Stand-in for the weapon package's launcher: a gun that fires hitscan rounds along its muzzle, or,
// set up to throw, lobs a grenade that explodes where it lands.
using UnityEngine;

public class WeaponLauncher : MonoBehaviour
{
    public enum eWeaponType { Assault, Rifle, Heavy, Rpg }

    public eWeaponType weaponType;
    public int Ammo = 30;
    public int AmmoMax = 30;
    public Transform[] MissileOuter;        // muzzles; the first one fires
    public Light flashLight;

    public int Damage = 10;
    public float Distance = 100f;           // range of a round
    public float FireRate = 0.1f;           // seconds between rounds
    public float ReloadTime = 2f;
    public bool AutoReload;                 // start a reload by itself when the magazine runs dry
    public int HitMask = ~0;                // layers a round can hit
    public bool isThrow;                    // throws grenades instead of firing rounds
    public float ExplosionRadius = 5f;
    public float ExplosionForce = 500f;
    public float FlightTime = 1f;

    public bool bulletOut;   // whether the last Shoot sent a round out
    public bool Throwing;    // a thrown grenade is in the air

    bool reloading;
    bool reloadCompleted;
    float reloadEnd;
    float nextFire;
    float landTime;
    Vector3 landPoint;

    public bool Reloading
    {
        get { CheckReload(); return reloading; }
    }

    void Update()
    {
        CheckReload();
        if (Throwing && Time.time >= landTime)
        {
            Throwing = false;
            global::Damage.Blast(landPoint, Damage, ExplosionRadius, ExplosionForce, null);
        }
    }

    void CheckReload()
    {
        if (reloading && Time.time >= reloadEnd)
        {
            reloading = false;
            Ammo = AmmoMax;
            reloadCompleted = true;
        }
    }

    public void Shoot(float force = 0)
    {
        bulletOut = false;
        CheckReload();
        if (reloading || Time.time < nextFire || (isThrow && Throwing))
            return;
        if (Ammo <= 0)
        {
            if (AutoReload) Reload();
            return;
        }

        Ammo--;
        bulletOut = true;
        nextFire = Time.time + FireRate;
        Transform muzzle = MissileOuter[0];

        if (isThrow)
        {
            Vector3 dir = muzzle.forward;
            dir.y = 0;
            landPoint = muzzle.position + dir.normalized * (force / 20f);
            landPoint.y = 0;
            landTime = Time.time + FlightTime;
            Throwing = true;
        }
        else
        {
            RaycastHit hit;
            if (Physics.Raycast(muzzle.position, muzzle.forward, out hit, Distance, HitMask))
            {
                EnemyStat enemy = hit.collider.GetComponentInParent<EnemyStat>();
                PlayerStat player = hit.collider.GetComponentInParent<PlayerStat>();
                if (enemy && enemy != GetComponentInParent<EnemyStat>())
                    enemy.TakeDamage(Damage, hit.point);
                else if (player && !player.isDie && player != GetComponentInParent<PlayerStat>())
                    player.ApplyDamage(Damage);
            }
        }

        if (Ammo <= 0 && AutoReload)
            Reload();
    }

    /// <summary>
    /// Starts a reload; with a full magazine there is nothing to load, so it counts as completed at once.
    /// </summary>
    public void Reload()
    {
        CheckReload();
        if (reloading)
            return;
        if (Ammo >= AmmoMax)
        {
            reloadCompleted = true;
            return;
        }
        reloading = true;
        reloadCompleted = false;
        reloadEnd = Time.time + ReloadTime;
    }

    /// <summary>
    /// True once after a reload has finished, then false until the next one finishes.
    /// </summary>
    public bool GetCompletedReload()
    {
        CheckReload();
        if (!reloadCompleted)
            return false;
        reloadCompleted = false;
        return true;
    }

    public void SetFlashLight(bool on)
    {
        if (flashLight) flashLight.enabled = on;
    }

    public void ToggleFlashLight()
    {
        if (flashLight) flashLight.enabled = !flashLight.enabled;
    }
}
