// Stand-in for the weapon package's blast component: the explosion a kamikaze sets off where it stands.
using UnityEngine;

public class Damage : MonoBehaviour
{
    public int damage = 50;
    public float radius = 5f;
    public float force = 500f;

    bool done;

    public void Active()
    {
        Explode();
    }

    public void ActiveItSelf()
    {
        Explode();
    }

    void Explode()
    {
        if (done)
            return;
        done = true;
        Blast(transform.position, damage, radius, force, GetComponent<EnemyStat>());
    }

    /// <summary>
    /// Damages every enemy (except skip) and every living player or buddy within radius of point,
    /// and throws the enemies' bodies with the blast.
    /// </summary>
    internal static void Blast(Vector3 point, int amount, float radius, float force, EnemyStat skip)
    {
        foreach (EnemyStat enemy in FindObjectsOfType<EnemyStat>())
        {
            if (enemy == skip || Vector3.Distance(enemy.transform.position, point) > radius)
                continue;
            enemy.TakeDamage(amount, point);
            enemy.EnabledBone(force, point, radius, 1f);
        }
        foreach (PlayerStat player in FindObjectsOfType<PlayerStat>())
        {
            if (!player.isDie && Vector3.Distance(player.transform.position, point) <= radius)
                player.ApplyDamage(amount);
        }
    }
}
