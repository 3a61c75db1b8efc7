using UnityEngine;

public class EnemyStat : MonoBehaviour 
{
    // "instance" is a Singleton.
    private static EnemyStat instance = null;
    public static EnemyStat Instance
    {
        get
        {
            if (!instance)
            {
                // if we do not have an EnemyStat in our scene.
                instance = FindObjectOfType(typeof(EnemyStat)) as EnemyStat;
                
                if (!instance)
                {
                    // if we still do not have an EnemyStat in our scene.
                    GameObject obj = new GameObject();
                    // Add name and EnemyStat
                    obj.name = "EnemyStat";
                    instance = obj.AddComponent(typeof(EnemyStat)) as EnemyStat;
                }
            }
            return instance;
        }
    }
    public int startingHealth = 100;        // The amount of health the enemy starts the game with.
    public int currentHealth;               // The current health the enemy has.
    public float sinkSpeed = 2.5f;          // The speed at which the enemy sinks through the floor when dead.
    public int scoreValue = 10;             // The amount added to the player's score when the enemy is killed.
    
    
    Animator anim;                          // Reference to the animator.
    ParticleSystem hitParticles;            // Reference to the particle system that plays when the enemy is damaged.
    CapsuleCollider[] capsuleCollider;      // Reference to the capsule colliders.
    GamePlayController gpController;        // Reference to the GamePlayController
    KillObjective killObjective;            // Reference to the KillObjective
    EnemyBaseAI enemyBaseAI;                // Reference to the EnemyBaseAI

    public GameObject bip;

    private Collider[] boneColliders;
    private Rigidbody[] boneRigidbodies;
    private CharacterJoint[] boneJoints;
    public PhysicMaterial pMat;

    private EnemySpawnPt enemySpawnPt;      // Reference to the EnemySpawnPt

    public float timeDestroy = 10f;        // Time to destroy enemy after death

    public bool isDead;

    public UIProgressBar pbHealth;
    public TweenAlpha tweenAlpha;

    private int stepFlee = 0;
    
    void Awake ()
    {
        // Setting up the references.
        anim = GetComponent <Animator> ();
        hitParticles = GetComponentInChildren <ParticleSystem> ();
        capsuleCollider = GetComponents <CapsuleCollider> ();
        // Awake assumes a GamePlayController exists in the scene; without one this line throws
        // before health is set.
        gpController = FindObjectOfType<GamePlayController>().GetComponent<GamePlayController>();
        killObjective = GetComponent <KillObjective>();
        enemyBaseAI = GetComponent <EnemyBaseAI>();
        
        // Setting the current health when the enemy first spawns.
        currentHealth = startingHealth;

        // A spawned enemy is parented under its spawn point, so the point can be told when this
        // enemy is removed; an unparented enemy skips that.
        if (transform.parent)
        {
            enemySpawnPt = transform.parent.GetComponent<EnemySpawnPt>();
        }
    }

    void Start()
    {
        // The ragdoll bone colliders, rigidbodies and joints are found in Start under bip, so bip
        // must be assigned and the arrays filled before any EnabledBone call.
        boneColliders = bip.GetComponentsInChildren<Collider>();
        boneRigidbodies = bip.GetComponentsInChildren<Rigidbody>();
        boneJoints = bip.GetComponentsInChildren<CharacterJoint>();

        foreach (CharacterJoint cJoint in boneJoints)
        {
            cJoint.enableProjection = true;
        }

        // Bones start kinematic and without collisions so the animator drives the body until death
        // switches it to physics.
        DisabledBone();
    }

    public void EnabledBone()
    {
        foreach (Collider col in boneColliders)
        {
            col.enabled = true;
        }
        foreach (Rigidbody rbo in boneRigidbodies)
        {
            rbo.isKinematic = false;
            rbo.detectCollisions = true;
        }
    }

    /// <summary>
    /// Explosion variant only ragdolls an enemy whose health is already zero or less; a living
    /// enemy gets no force here.
    /// </summary>
    public void EnabledBone(float exp, Vector3 expPos, float expRad, float upw)
    {
        if (currentHealth <= 0)
        {
            foreach (Collider col in boneColliders)
            {
                col.enabled = true;
            }
            foreach (Rigidbody rbo in boneRigidbodies)
            {
                rbo.isKinematic = false;
                rbo.detectCollisions = true;
                rbo.AddExplosionForce(exp, expPos, expRad, upw);
            }
        }
    }

    private void DisabledBone()
    {
        foreach (Collider col in boneColliders)
        {
            // Every bone collider gets pMat once, before being switched off, so the material is in
            // place when death turns them back on.
            col.material = pMat;
        }
        foreach (Collider col in boneColliders)
        {
            col.enabled = false;
        }
        foreach (Rigidbody rbo in boneRigidbodies)
        {
            rbo.isKinematic = true;
            rbo.detectCollisions = false;
        }
    }

    void Update()
    {
    }

    public void TakeDamage (int amount, Vector3 hitPoint)
    {
        // If the enemy is dead...
        if(isDead)
            // ... no need to take damage so exit the function.
            return;

        // Reduce the current health by the damage amount.
        currentHealth -= amount;

        // Health fraction, e.g. 45 of 100 gives 0.45; it drives both the health bar and the flee
        // stages below.
        float healthFraction = (float)currentHealth/startingHealth;
        if (pbHealth)
        {
            pbHealth.value = healthFraction;
            if (currentHealth > 0)
            {
                tweenAlpha.ResetToBeginning();
                tweenAlpha.enabled = true;

                // Flee stages: stepFlee only advances one step per hit and only when the fraction
                // sits in that step's band, so one large hit that skips a band stalls the sequence
                // until the stage after the last band, which flees on any later hit.
                if (enemyBaseAI.enemyType == EnemyBaseAI.EnemyType.Cyborg_Jackson)
                {
                    // With startingHealth 100, the first stage fires for health 95 to 99.
                    if (healthFraction < 1 && healthFraction >= 0.95 && stepFlee == 0)
                    {
                        enemyBaseAI.SetFlee();
                        stepFlee++;
                    }
                    else if (healthFraction < 0.95 && healthFraction >= 0.6 && stepFlee == 1)
                    {
                        enemyBaseAI.SetFlee();
                        stepFlee++;
                    }
                    else if (healthFraction < 0.6 && healthFraction >= 0.4 && stepFlee == 2)
                    {
                        enemyBaseAI.SetFlee();
                        stepFlee++;
                    }
                    else if (healthFraction < 0.4 && healthFraction >= 0.2 && stepFlee == 3)
                    {
                        enemyBaseAI.SetFlee();
                        stepFlee++;
                    }
                    else if (healthFraction < 0.2 && healthFraction >= 0.1 && stepFlee == 4)
                    {
                        enemyBaseAI.SetFlee();
                        stepFlee++;
                    }
                    else if (stepFlee == 5)
                    {
                        enemyBaseAI.SetFlee();
                        stepFlee++;
                    }
                }
                else if (enemyBaseAI.enemyType == EnemyBaseAI.EnemyType.Cyborg_Jason)
                {
                    // This type only starts fleeing below 60% health and has one fewer stage.
                    if (healthFraction < 0.6 && healthFraction >= 0.4 && stepFlee == 0)
                    {
                        enemyBaseAI.SetFlee();
                        stepFlee++;
                    }
                    else if (healthFraction < 0.4 && healthFraction >= 0.2 && stepFlee == 1)
                    {
                        enemyBaseAI.SetFlee();
                        stepFlee++;
                    }
                    else if (healthFraction < 0.2 && healthFraction >= 0.1 && stepFlee == 2)
                    {
                        enemyBaseAI.SetFlee();
                        stepFlee++;
                    }
                    else if (stepFlee == 3)
                    {
                        enemyBaseAI.SetFlee();
                        stepFlee++;
                    }
                }
            }
        }

        // If the current health is less than or equal to zero...
        if(currentHealth <= 0)
        {
            // Clamped to zero so the health value never reads negative after an overkill hit.
            currentHealth = 0;
            // ... the enemy is dead.
            Death ();
        }
        else
        {
            // A hit of 149 or more forces a stun; smaller hits use the normal stun.
            if (amount >= 149)
            {
                enemyBaseAI.ForceStun();
            }
            else
            {
                enemyBaseAI.Stun();
            }
        }
    }


    void Death ()
    {
        // The enemy is dead.
        isDead = true;

        enemyBaseAI.Die();

        // The enemy's own capsule colliders are turned off so they do not overlap the ragdoll
        // bones now taking collisions.
        foreach (CapsuleCollider cc in capsuleCollider)
        {
            cc.enabled = false;
        }

        gpController.AddKill();

        if (killObjective)
        {
            // Send kill to objective if objective is attached
            killObjective.SendKillToObjective();
        }

        // Turn off the animator
        anim.enabled = false;

        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;

        EnabledBone();

        // destroy the enemy
        Invoke("DestroyEnemy", timeDestroy);
    }

    void DestroyEnemy()
    {
        // The spawn point is told before the object is destroyed, so its count drops.
        if (enemySpawnPt)
        {
            enemySpawnPt.RemoveEnemy();
        }
        DestroyObject(gameObject);
    }

}
