/*
 * Tracks whether the player object is inside this enemy's trigger. An attack plays a random
 * animation and sound, halts the navigation agent facing the player, damages the player after 0.4
 * seconds if still in range, and resumes chasing after 1 second, with both delays run as named
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyAttack : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip[] attSound;

    public float timeBetweenAttacks = 2.15f;
    public int attackDamage = 10;
    public float distToShoot = 50;

    Animator anim;
    GameObject objPlayer;
    PlayerStat playerStat;
    EnemyStat enemyHealth;
    bool playerInRange;
    float timer;

    NavMeshAgent nav;

    public WeaponLauncher weapon;

    void Awake()
    {
        // The scene must hold an object with this exact name, or the next line throws; the trigger
        // checks compare colliders against this object.
        objPlayer = GameObject.Find("TS_militias");

        playerStat = objPlayer.GetComponent<PlayerStat>();
        enemyHealth = GetComponent<EnemyStat>();
        anim = GetComponent<Animator>();

        nav = GetComponent<NavMeshAgent>();
    }

    void Start()
    {
        if(!audioSource)
		{
			audioSource = GetComponent<AudioSource>();
			if(!audioSource)
			{
				audioSource = gameObject.AddComponent<AudioSource>();
			}
		}
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == objPlayer)
        {
            playerInRange = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == objPlayer)
        {
            playerInRange = false;
        }
    }

    void Update()
    {
    }

    void Attack()
    {
        timer = 0f;

        // The integer Random.Range excludes its upper bound, so AttackID is 0 or 1.
        anim.SetInteger("AttackID", Random.Range(0, 2));
        anim.SetTrigger("Attack");

        if (nav.enabled)
        {
            nav.isStopped = true;
            nav.velocity = Vector3.zero;

            transform.LookAt(objPlayer.transform);
        }

        // Stopping the coroutine by name before restarting it makes a repeated attack cancel the
        // pending hit instead of stacking a second one.
        StopCoroutine("SendDamage");
        StartCoroutine("SendDamage", 0.4f);

        StopCoroutine("HoldAttack");
        StartCoroutine("HoldAttack", 1.0f);

        if(audioSource && attSound.Length>0)
        {
            // The volume comes from the AudioManager singleton, so one must already have run
            // Awake.
            audioSource.PlayOneShot(attSound[Random.Range(0, attSound.Length)],AudioManager.audioManager.sfxVolume);
        }
    }

    IEnumerator HoldAttack(float time = 0f)
    {
        yield return new WaitForSeconds(time);

        if (nav.enabled)
        {
            anim.SetTrigger("Chase");
            nav.isStopped = false;
        }
    }

    IEnumerator SendDamage(float time = 0f)
    {
        yield return new WaitForSeconds(time);

        // Range is checked again after the delay, so a player who leaves the trigger in time takes
        // no damage.
        if (playerInRange)
        {
            if (playerStat.Health > 0)
            {
                playerStat.ApplyDamage(attackDamage);

                Debug.Log(playerStat.Health);
            }
        }
    }

    void Shoot()
    {
        weapon.Shoot();

        Debug.Log("Shoot");
    }
}
