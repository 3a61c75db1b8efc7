/*
 * Drives one enemy through a state machine of Idle, Wander, Pursue, Attack and Flee. Start caches
 * components, tunes speed, avoidance and aiming per EnemyType, picks a target, then starts two
 * coroutines. UpdateLoop runs the current state's method once per frame. UpdateDestination copies
 * the target's position into the NavMeshAgent whenever a state raises isSetDest. Attack requests
 * shots through isShoot, and FixedUpdate fires them. Other code calls the public members to deal
 * melee damage, play sounds, stun, flee or die, and ChangeSpeed eases the animator's Speed blend
 * toward each state's goal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnemyBaseAI : MonoBehaviour
{
    AudioSource audioSource;
    public AudioClip[] attSound;
    public AudioClip[] idleSound;
    public AudioClip[] chaseSound;
    public AudioClip[] impactSound;
    EnemyAttack enemyAttack;
    Damage damage;
    /// <summary>
    /// Selects the per-type speed scaling, avoidance priority, aim setup, attack animation range,
    /// stun chance and kill counter.
    /// </summary>
    public enum EnemyType { Zombie, Assault_droid, Heavy_droid, Melee_droid, Cyborg_Kamikaze, Cyborg_Jackson, Cyborg_Jason }
    public EnemyType enemyType;
    /// <summary>
    /// UpdateLoop reads this each frame to choose which state method runs; only ChangeStates writes
    /// it.
    /// </summary>
    public enum States { Idle, Wander, Pursue, Attack, Flee }
    public States states;

    /// <summary>
    /// The object chased, faced and damaged: the player, the buddy, or a flee point after SetFlee.
    /// </summary>
    public GameObject target;
    public GameObject buddy;
    /// <summary>
    /// Set once, in FixedUpdate, when a buddy first exists; after that Wander and Pursue retarget
    /// to whichever of targetPlayer is nearer.
    /// </summary>
    bool isHaveBuddy = false;
    /// <summary>
    /// Randomized in Start. nav.speed / speed is the ratio that ChangeSpeed turns into the
    /// animator's Multiply value.
    /// </summary>
    public float speed;
    public float maxSpeed;
    public float baseSpeed;
    public float multiply;
    /// <summary>
    /// Units per second at which ChangeSpeed moves the animator Speed float toward its goal.
    /// </summary>
    public float accSpeed = 0.1f;
    /// <summary>
    /// Idle and Wander switch to Pursue inside this distance; WaitStun widens it to maxChaseRange
    /// for the rest of the enemy's life.
    /// </summary>
    public float chaseRange = 10f;
    public float maxChaseRange = 40f;
    public float randomPosRange = 20f;
    public float attackRange = 2f;
    /// <summary>
    /// Pursue gives up and returns to Idle when the target is farther than this.
    /// </summary>
    public float distToLostPlayer = 50;
    /// <summary>
    /// Length in seconds of one attack window; timeAttack counts down from it in Attack.
    /// </summary>
    public float timeAttackMax = 1.5f;
    float timeAttack = 1.5f;
    NavMeshAgent nav;
    Animator anim;
    EnemyStat enemyStat;
    public WeaponLauncher weapon;
    RootMotion.FinalIK.AimIK aimIK;
    GamePlayController gpController;
    MissionManager missionManager;
    /// <summary>
    /// Seconds Wander still pauses before returning to Idle.
    /// </summary>
    float wait;
    /// <summary>
    /// True once an attack has been triggered in the current window, so each window triggers at
    /// most one.
    /// </summary>
    bool isAttack;
    /// <summary>
    /// Raised by Attack, consumed and cleared by FixedUpdate after one Shoot call.
    /// </summary>
    bool isShoot;
    /// <summary>
    /// Marks that the target was already switched for the current reload; cleared once the weapon
    /// reports the reload complete.
    /// </summary>
    bool isReload;
    Vector3 oldTargetPos;
    /// <summary>
    /// Request flag for UpdateDestination, which routes the agent to target and clears it.
    /// </summary>
    bool isSetDest = false;
    GameObject rndTarget;
    /// <summary>
    /// The "FocusPoint" child under the target's root, used for facing and aiming in Attack;
    /// ChangeStand and SetFlee set it to the target itself.
    /// </summary>
    GameObject focusPoint;
    /// <summary>
    /// Slot 0 holds the player, slot 1 the buddy; both are filled together in FixedUpdate.
    /// </summary>
    GameObject[] targetPlayer;
    public GameObject blood;
    /// <summary>
    /// Number of blood effect prefabs, cached so AttackDamage can pick one at random.
    /// </summary>
    int bloodct;
    bool isStun;
    /// <summary>
    /// Candidates from which SetFlee picks one at random; it must not be empty.
    /// </summary>
    public Transform[] trnFleePoint;

    private void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        // A GamePlayController and a MissionManager must exist in the scene, or these lookups fail
        // before the enemy can start.
        gpController = FindObjectOfType<GamePlayController>().GetComponent<GamePlayController>();
        buddy = gpController.GetBuddyActive();
        // Reuses an existing AudioSource or adds one. The priority is a random integer from 36 to
        // 255 (upper bound exclusive); in Unity a lower number means higher priority.
        if (!audioSource)
        {
            audioSource = GetComponent<AudioSource>();
            if (!audioSource)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
            audioSource.priority = Random.Range(36, 256);
        }
        else
        {
            audioSource.priority = Random.Range(36, 256);
        }
        missionManager = FindObjectOfType<MissionManager>().GetComponent<MissionManager>();
        damage = GetComponent<Damage>();
        enemyAttack = GetComponent<EnemyAttack>();
        anim = GetComponent<Animator>();
        nav = GetComponent<NavMeshAgent>();
        enemyStat = GetComponent<EnemyStat>();
        timeAttack = timeAttackMax;
        // Every branch randomizes speed within [speed, speed + 1.5] and derives maxSpeed as 2x or
        // 1.5x of it. Example: speed 3 rolled to 3.8 gives a zombie maxSpeed 7.6 and baseSpeed
        // 1.9. NavMeshAgent treats a lower avoidancePriority as more important, so Jackson and
        // Jason (2) push through droids (3–19), which push through zombies (21–99).
        switch (enemyType)
        {
            case EnemyType.Zombie:
                nav.avoidancePriority = Random.Range(21, 100);
                speed = Random.Range(speed, speed + 1.5f);
                maxSpeed = speed * 2f;
                baseSpeed = speed / 2f;
                SetTargets();
                break;
            case EnemyType.Melee_droid:
                nav.avoidancePriority = Random.Range(3, 20);
                // Warp moves the agent 0.1 units along world -X onto the NavMesh before any path
                // is set.
                nav.Warp(transform.position + Vector3.left * 0.1f);
                speed = Random.Range(speed, speed + 1.5f);
                maxSpeed = speed * 2f;
                SetTargets();
                break;
            case EnemyType.Assault_droid:
                nav.avoidancePriority = Random.Range(3, 20);
                nav.Warp(transform.position + Vector3.left * 0.1f);
                speed = Random.Range(speed, speed + 1.5f);
                maxSpeed = speed * 1.5f;
                // SetTargets must run before the solver target is assigned, since it sets target;
                // the IK stays off until Pursue turns it on.
                aimIK = GetComponent<RootMotion.FinalIK.AimIK>();
                SetTargets();
                aimIK.solver.target = target.transform;
                aimIK.enabled = false;
                break;
            case EnemyType.Heavy_droid:
                nav.avoidancePriority = Random.Range(3, 20);
                nav.Warp(transform.position + Vector3.left * 0.1f);
                speed = Random.Range(speed, speed + 1.5f);
                maxSpeed = speed * 1.5f;
                aimIK = GetComponent<RootMotion.FinalIK.AimIK>();
                SetTargets();
                aimIK.solver.target = target.transform;
                aimIK.enabled = false;
                break;
            case EnemyType.Cyborg_Kamikaze:
                nav.avoidancePriority = Random.Range(3, 20);
                nav.Warp(transform.position + Vector3.left * 0.1f);
                speed = Random.Range(speed, speed + 1.5f);
                maxSpeed = speed * 2f;
                SetTargets();
                break;
            case EnemyType.Cyborg_Jackson:
                nav.avoidancePriority = 2;
                speed = Random.Range(speed, speed + 1.5f);
                maxSpeed = speed * 2f;
                SetTargets();
                break;
            case EnemyType.Cyborg_Jason:
                nav.avoidancePriority = 2;
                speed = Random.Range(speed, speed + 1.5f);
                maxSpeed = speed * 1.5f;
                aimIK = GetComponent<RootMotion.FinalIK.AimIK>();
                SetTargets();
                aimIK.solver.target = target.transform;
                aimIK.enabled = false;
                break;
        }
        // Every type starts at half of its randomized speed.
        nav.speed = speed/2f;
        // This is a global NavMesh setting, so each enemy writes the same shared value.
        NavMesh.pathfindingIterationsPerFrame = 400;
        wait = 0;
        targetPlayer = new GameObject[2];
        // Both coroutines read nav and enemyStat, so they start only after those are cached.
        StartCoroutine(UpdateLoop());
        StartCoroutine(UpdateDestination());
        if (blood)
        {
            // blood must carry a matList component; its pfEffect array supplies the blood prefabs.
            bloodct = blood.GetComponent<matList>().pfEffect.Length;
        }
    }
    /// <summary>
    /// Picks the player or the active buddy with 50/50 odds, or the player when no buddy exists.
    /// The target's root must have a child named "FocusPoint", or reading .gameObject on the null
    /// Find result throws.
    /// </summary>
    private void SetTargets()
    {
        int id = Random.Range(0, 2);
        buddy = gpController.GetBuddyActive();
        if (buddy)
        {
            if (id == 0)
            {
                target = GameObject.FindGameObjectWithTag("Player");
                focusPoint = target.transform.root.Find("FocusPoint").gameObject;
            }
            else
            {
                target = buddy;
                focusPoint = target.transform.root.Find("FocusPoint").gameObject;
            }
        }
        else
        {
            target = GameObject.FindGameObjectWithTag("Player");
            focusPoint = target.transform.root.Find("FocusPoint").gameObject;
        }
    }

    /// <summary>
    /// Same as SetTargets() but with the choice given: 0 selects the player, any other value the
    /// buddy, which falls back to the player when no buddy is active.
    /// </summary>
    private void SetTargets(int id)
    {
        buddy = gpController.GetBuddyActive();
        if (buddy)
        {
            if (id == 0)
            {
                target = GameObject.FindGameObjectWithTag("Player");
                focusPoint = target.transform.root.Find("FocusPoint").gameObject;
            }
            else
            {
                target = buddy;
                focusPoint = target.transform.root.Find("FocusPoint").gameObject;
            }
        }
        else
        {
            target = GameObject.FindGameObjectWithTag("Player");
            focusPoint = target.transform.root.Find("FocusPoint").gameObject;
        }
    }

    /// <summary>
    /// Public entry point that re-rolls the target between player and buddy.
    /// </summary>
    public void ChangeTarget()
    {
        SetTargets();
    }

    /// <summary>
    /// Polls for a buddy only until one is found; after that targetPlayer keeps that buddy.
    /// </summary>
    private void FixedUpdate()
    {
        if (!isHaveBuddy)
        {
            buddy = gpController.GetBuddyActive();
            if (buddy)
            {
                isHaveBuddy = true;
                targetPlayer[0] = GameObject.FindGameObjectWithTag("Player");
                targetPlayer[1] = buddy;
            }
        }
        // Each shot request raised by Attack fires at most one Shoot call here.
        if (isShoot)
        {
            Shoot();
            isShoot = false;
        }
    }

    /// <summary>
    /// Runs one state method per frame until EnemyStat reports death.
    /// </summary>
    IEnumerator UpdateLoop()
    {
        while (!enemyStat.isDead)
        {
            switch (states)
            {
                case States.Idle:
                    Idle();
                    break;
                case States.Wander:
                    Wander();
                    break;
                case States.Pursue:
                    Pursue();
                    break;
                case States.Attack:
                    Attack();
                    break;
                case States.Flee:
                    Flee();
                    break;
            }
            yield return null;
        }
        StopCoroutine(UpdateLoop());
        StopCoroutine(UpdateDestination());
    }

    void Idle()
    {
        // While the win/lose screen is shown, Idle does nothing, so the enemy stays in place.
        if (missionManager.isShowWinLose)
        {
            return;
        }
        // Close enough: chase at maxSpeed. Otherwise pick a random NavMesh point within
        // randomPosRange to wander to, pause 1 to 4 seconds there (integer Random.Range excludes
        // 5), and re-roll the target.
        if (Vector3.Distance(transform.position, target.transform.position) < chaseRange)
        {
            wait = 0;
            waitFind = 0;
            nav.destination = target.transform.position;
            if (!isSetDest)
            {
                isSetDest = true;
            }
            nav.speed = maxSpeed;
            ChangeStates(States.Pursue);
            nav.isStopped = false;
        }
        else
        {
            // random pos
            Vector3 randomDirection = Random.insideUnitSphere * randomPosRange;
            NavMeshHit hit;
            // The hit is used even if sampling fails.
            NavMesh.SamplePosition(transform.position + randomDirection, out hit, randomPosRange, NavMesh.AllAreas);
            
            nav.destination = hit.position;
            ChangeStates(States.Wander);
            wait = Random.Range(1, 5);
            ChangeTarget();
            // Stuck detection compares against this point on Wander's first frame. waitFind gives
            // 0.3 s of movement before a still agent counts as stuck.
            previousPosition = Vector3.one * 3;
            waitFind = 0.3f;
        }
    }

    /// <summary>
    /// Agent position on the previous Wander frame, used to measure per-frame movement.
    /// </summary>
    Vector3 previousPosition;
    float waitFind;
    /// <summary>
    /// Outside chaseRange, a per-frame move with squared length under 0.0001 (under 0.01 units)
    /// after the grace time counts as stuck. A stuck enemy stops, counts down wait, then returns to
    /// Idle to pick a new point.
    /// </summary>
    void Wander()
    {
        if (Vector3.Distance(transform.position, target.transform.position) > chaseRange)
        {
            
            Vector3 step = transform.position - previousPosition;
            previousPosition = transform.position;
            if(waitFind > 0)
            {
                waitFind -= Time.deltaTime;
            }
            if (waitFind <= 0 && step.sqrMagnitude < 0.0001f)
            {
                ChangeSpeed(0f);
                if (wait > 0)
                {
                    nav.isStopped = true;
                    wait -= Time.deltaTime;
                    return;
                }
                else
                {
                    nav.isStopped = false;
                    nav.speed = speed / 2;
                    ChangeSpeed(nav.speed);
                    ChangeStates(States.Idle);
                    return;
                }
            }
            else
            {
                if(waitFind <= 0)
                {
                    // Example: wandering at nav.speed = speed / 2 gives a blend goal of 0.5.
                    ChangeSpeed(nav.speed / speed);
                }
                
            }           
        }
        // With a buddy, the target becomes the nearer of player and buddy; ties go to the player.
        if (isHaveBuddy)
        {
            float dist = Vector3.Distance(transform.position, targetPlayer[0].transform.position);
            float distBuddy = Vector3.Distance(transform.position, targetPlayer[1].transform.position);
            if (dist <= distBuddy)
            {
                SetTargets(0);
            }
            else
            {
                SetTargets(1);
            }
            if (Vector3.Distance(transform.position, target.transform.position) < chaseRange)
            {
                if (!isSetDest)
                {
                    isSetDest = true;
                }
                nav.speed = maxSpeed;
                ChangeStates(States.Pursue);
            }
        }
        // ResetPath drops the wander path, and the raised flag has UpdateDestination route to the
        // target within 0.4 s.
        if (Vector3.Distance(transform.position, target.transform.position) < chaseRange)
        {
            waitFind = 0;
            nav.isStopped = false;
            nav.ResetPath();
            if (!isSetDest)
            {
                isSetDest = true;
            }
            nav.speed = maxSpeed;
            ChangeStates(States.Pursue);
        }
        else
        {
            // Arrived at the wander point: spend the remaining wait, then go Idle at half speed.
            if (nav.remainingDistance <= nav.stoppingDistance && !nav.pathPending)
            {                
                if (wait > 0)
                {
                    wait -= Time.deltaTime;
                }
                else
                {
                    nav.speed = speed / 2;
                    ChangeStates(States.Idle);
                }
            }
        }
    }

    /// <summary>
    /// Retargets to the nearer of player and buddy, then acts in three distance bands: inside
    /// attackRange it stops and enters Attack with a fresh window; up to distToLostPlayer it keeps
    /// chasing; beyond that it drops back to Idle and turns aiming off.
    /// </summary>
    void Pursue()
    {
        if (isHaveBuddy)
        {
            float dist = Vector3.Distance(transform.position, targetPlayer[0].transform.position);
            float distBuddy = Vector3.Distance(transform.position, targetPlayer[1].transform.position);
            if (dist <= distBuddy)
            {
                SetTargets(0);
            }
            else
            {
                SetTargets(1);
            }
        }
        float distTarget = Vector3.Distance(transform.position, target.transform.position);
        if (aimIK && !aimIK.enabled)
        {
            aimIK.solver.target = target.transform;
            aimIK.enabled = true;
        }
        if (distTarget < attackRange)
        {
            nav.isStopped = true;
            nav.velocity = Vector3.zero;
            ChangeSpeed(0f);
            ChangeStates(States.Attack);
            isAttack = false;
            timeAttack = timeAttackMax;
        }
        else if (distTarget <= distToLostPlayer)
        {
            // Whenever UpdateDestination has cleared the flag, the destination is refreshed here
            // and the flag raised again, so the path keeps following a moving target.
            if (!isSetDest)
            {
                nav.destination = target.transform.position;
                isSetDest = true;
            }
            // A squared velocity under 3 (about 1.73 units per second) eases the blend toward 0
            // instead of a running pose.
            if (nav.velocity.sqrMagnitude < 3)
            {
                ChangeSpeed(0f);
            }
            else
            {
                ChangeSpeed(nav.speed / speed);
            }
            
        }
        else
        {
            isSetDest = false;
            nav.speed = speed / 2;
            ChangeStates(States.Idle);
            if (aimIK && aimIK.enabled)
            {
                aimIK.enabled = false;
            }
        }
    }

    /// <summary>
    /// Turns only around the vertical axis. rotatingPart supplies the origin of the direction, but
    /// the rotation is applied to this component's transform. The Slerp factor deltaTime * 10
    /// covers about a sixth of the remaining angle per call at 60 fps.
    /// </summary>
    public void LookAtXZ(Transform rotatingPart, Transform target)
    {
        var targetWorldLookPos = target.position - rotatingPart.position;
        targetWorldLookPos.y = 0.0f;
        var targetWorldRotation = Quaternion.LookRotation(targetWorldLookPos);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetWorldRotation, Time.deltaTime * 10.0f);
    }

    void Attack()
    {
        if (missionManager.isShowWinLose)
        {
            ChangeStates(States.Idle);
            return;
        }
        // The target must have a PlayerStat. Once its health is 0, Attack re-rolls the target and
        // stays in Attack.
        if(target.GetComponent<PlayerStat>().Health <= 0)
        {
            ChangeSpeed(0f);
            ChangeTarget();
            return;
        }
        LookAtXZ(transform, focusPoint.transform);
        if (aimIK && !aimIK.enabled)
        {
            aimIK.solver.target = focusPoint.transform;
            aimIK.enabled = true;
        }
        // While the window lasts, the first frame triggers one attack with AttackID 0 or 1;
        // Jackson rolls 0 to 3. The ranged types attack and request a shot only while their weapon
        // is not reloading, retrying each frame until it is ready.
        if (timeAttack > 0)
        {
            timeAttack -= Time.deltaTime;
            if (!isAttack)
            {
                LookAtXZ(transform, focusPoint.transform);
                int randomAction = Random.Range(0, 2);
                switch (enemyType)
                {
                    case EnemyType.Cyborg_Jason:
                        aimIK.solver.target = focusPoint.transform;
                        if (!weapon.Reloading)
                        {
                            isAttack = true;
                            anim.SetTrigger("Attack");
                            anim.SetInteger("AttackID", randomAction);
                            if (!isShoot)
                            {
                                isShoot = true;
                            }
                        }
                        break;
                    case EnemyType.Cyborg_Jackson:
                        randomAction = Random.Range(0, 4);
                        isAttack = true;
                        anim.SetTrigger("Attack");
                        anim.SetInteger("AttackID", randomAction);
                        break;
                    case EnemyType.Zombie:
                        isAttack = true;
                        anim.SetTrigger("Attack");
                        anim.SetInteger("AttackID", randomAction);
                        break;
                    case EnemyType.Melee_droid:
                        isAttack = true;
                        anim.SetTrigger("Attack");
                        anim.SetInteger("AttackID", randomAction);
                        break;
                    case EnemyType.Cyborg_Kamikaze:
                        isAttack = true;
                        anim.SetTrigger("Attack");
                        anim.SetInteger("AttackID", randomAction);
                        break;
                    case EnemyType.Heavy_droid:
                        aimIK.solver.target = focusPoint.transform;
                        if (!weapon.Reloading)
                        {
                            isAttack = true;
                            anim.SetTrigger("Attack");
                            anim.SetInteger("AttackID", randomAction);
                            if (!isShoot)
                            {
                                isShoot = true;
                            }
                        }
                        break;
                    case EnemyType.Assault_droid:
                        aimIK.solver.target = focusPoint.transform;
                        if (!weapon.Reloading)
                        {
                            isAttack = true;
                            anim.SetTrigger("Attack");
                            anim.SetInteger("AttackID", randomAction);
                            if (!isShoot)
                            {
                                isShoot = true;
                            }
                        }
                        break;
                }
            }
        }
        else
        {
            timeAttack = timeAttackMax;
            isAttack = false;
            if (weapon)
            {
                // On the first window end that sees a reload, an enemy with a buddy switches
                // target and sets isReload so this runs once per reload. ChangeStand then sends
                // the enemy into Flee.
                if(weapon.Reloading && !isReload)
                {
                    if (isHaveBuddy)
                    {
                        ChangeTarget();
                        isReload = true;
                    }
                    ChangeStand();
                }
                if (isReload && weapon.GetCompletedReload())
                {
                    isReload = false;
                }
            }
            // The margin is rolled again at each window end. Example: with attackRange 2, the
            // cut-off falls between 2 and 5 units.
            if (Vector3.Distance(transform.position, target.transform.position) > attackRange+Random.Range(0f,3f))
            {
                anim.SetTrigger("Chase");
                nav.speed = maxSpeed;
                ChangeSpeed(maxSpeed);
                ChangeStates(States.Pursue);
                nav.isStopped = false;
                isAttack = false;
            }
        }
    }

    /// <summary>
    /// Sends the enemy into Flee at maxSpeed. With id 0 it heads to a random nearby NavMesh point;
    /// otherwise UpdateDestination sends it toward the current target.
    /// </summary>
    void ChangeStand()
    {
        Vector3 randomDirection = Random.insideUnitSphere * randomPosRange;
        NavMeshHit hit;
        NavMesh.SamplePosition(transform.position + randomDirection, out hit, randomPosRange, NavMesh.AllAreas);
        int id = Random.Range(0, 2);
        if (id == 0)
        {
            nav.destination = hit.position;
            // The target itself, not its FocusPoint child, becomes the focus until SetTargets
            // assigns a new one.
            focusPoint = target;
            anim.SetTrigger("Chase");
            timeAttack = timeAttackMax;
            isAttack = false;
            isShoot = false;
            nav.isStopped = false;
            nav.speed = maxSpeed;
            ChangeStates(States.Flee);
        }
        else
        {
            focusPoint = target;
            anim.SetTrigger("Chase");
            timeAttack = timeAttackMax;
            isAttack = false;
            isShoot = false;
            nav.isStopped = false;
            if (!isSetDest)
            {
                isSetDest = true;
            }
            nav.speed = maxSpeed;
            ChangeStates(States.Flee);
        }
    }

    /// <summary>
    /// Public: makes a random flee point the target and runs to it at maxSpeed. Cancelling a
    /// pending WaitStun stops stun recovery from switching the state back to Pursue.
    /// </summary>
    public void SetFlee()
    {
        int id = Random.Range(0, trnFleePoint.Length);
        target = trnFleePoint[id].gameObject;
        focusPoint = target;
        anim.SetTrigger("Chase");
        timeAttack = timeAttackMax;
        isAttack = false;
        isShoot = false;
        nav.isStopped = false;
        if (!isSetDest)
        {
            isSetDest = true;
        }
        nav.speed = maxSpeed;
        CancelInvoke("WaitStun");
        ChangeStates(States.Flee);
        Debug.Log("Flee");
    }

    /// <summary>
    /// On arrival, with no path still being computed, the target is re-rolled between player and
    /// buddy and the enemy idles at half speed.
    /// </summary>
    void Flee()
    {
        if (nav.remainingDistance <= nav.stoppingDistance && !nav.pathPending)
        {
            ChangeTarget();
            nav.speed = speed / 2;
            ChangeStates(States.Idle);
        }
        else
        {
            ChangeSpeed(nav.speed / speed);
        }
    }

    private void ChangeStates(States st)
    {
        states = st;
    }

    /// <summary>
    /// Sets the Speed blend to 0 at once, without ChangeSpeed's easing.
    /// </summary>
    private void SetZeroSpeed()
    {
        anim.SetFloat("Speed", 0f);
    }

    /// <summary>
    /// Multiply comes from nav.speed / speed: a ratio of 1 or less writes 1, and a ratio above 1.5
    /// writes ratio − 0.5. Example: maxSpeed = 2 × speed gives 1.5. A ratio from just above 1 up to
    /// 1.5, such as a droid's maxSpeed, leaves the previous value.
    /// </summary>
    private void ChangeSpeed(float newSpeed)
    {
        float multiply = nav.speed / speed;
        if (multiply > 1)
        {            
            if((multiply-0.5f) > 1)
            {
                anim.SetFloat("Multiply", (multiply - 0.5f));
            }
        }
        else
        {
            anim.SetFloat("Multiply", 1f);
        }


        // Speed moves toward newSpeed by accSpeed × deltaTime per call. Example: with accSpeed
        // 0.1, going from 0 to 1 takes 10 seconds of per-frame calls.
        if (anim.GetFloat("Speed") > newSpeed)
        {
            float acc = anim.GetFloat("Speed");
            acc -= Time.deltaTime * accSpeed;
            // A step that reaches or passes newSpeed snaps to it.
            if (acc <= newSpeed)
            {
                acc = newSpeed;
            }
            anim.SetFloat("Speed", acc);
        }
        if (anim.GetFloat("Speed") < newSpeed)
        {
            float acc = anim.GetFloat("Speed");
            acc += Time.deltaTime * accSpeed;
            if (acc >= newSpeed)
            {
                acc = newSpeed;
            }
            anim.SetFloat("Speed", acc);
        }
    }

    /// <summary>
    /// Public forced hit reaction outside Flee: plays the hit animation, halts the agent and
    /// schedules WaitStun 0.7 s later, replacing any pending one.
    /// </summary>
    public void ForceStun()
    {
        if(states != States.Flee)
        {
            if (nav.isActiveAndEnabled)
            {
                isStun = true;
                anim.SetTrigger("TakeDamage");
                anim.SetInteger("TakeDamageID", Random.Range(0, 2));
                nav.isStopped = true;
                CancelInvoke("WaitStun");
                Invoke("WaitStun", 0.7f);
            }
        }        
    }

    /// <summary>
    /// Stun chance per call depends on type: Melee_droid and Jason 1 in 5, Jackson 1 in 4, Kamikaze
    /// 1 in 7. These four ignore the call while fleeing; other types always stun, even in Flee.
    /// </summary>
    public void Stun()
    {
        if (enemyType == EnemyType.Melee_droid)
        {
            if (states != States.Flee)
            {
                int rnd = Random.Range(0, 5);
                if(rnd != 0)
                {
                    return;
                }
                if (nav.isActiveAndEnabled)
                {
                    isStun = true;
                    anim.SetInteger("TakeDamageID", Random.Range(0, 2));
                    anim.SetTrigger("TakeDamage");
                    nav.isStopped = true;
                    CancelInvoke("WaitStun");
                    Invoke("WaitStun", 0.5f);
                }
            }
        }
        else if (enemyType == EnemyType.Cyborg_Jason)
        {
            if (states != States.Flee)
            {
                int rnd = Random.Range(0, 5);
                if (rnd != 0)
                {
                    return;
                }
                if (nav.isActiveAndEnabled)
                {
                    isStun = true;
                    anim.SetInteger("TakeDamageID", Random.Range(0, 2));
                    anim.SetTrigger("TakeDamage");
                    nav.isStopped = true;
                    CancelInvoke("WaitStun");
                    Invoke("WaitStun", 0.5f);
                }
            }
        }
        else if(enemyType == EnemyType.Cyborg_Jackson)
        {            
            if (states != States.Flee)
            {
                int rnd = Random.Range(0, 4);
                if (rnd != 0)
                {
                    return;
                }
                if (nav.isActiveAndEnabled)
                {
                    isStun = true;
                    anim.SetTrigger("TakeDamage");
                    anim.SetInteger("TakeDamageID", Random.Range(0, 2));
                    nav.isStopped = true;
                    CancelInvoke("WaitStun");
                    Invoke("WaitStun", 0.7f);
                }
            }
        }
        else if (enemyType == EnemyType.Cyborg_Kamikaze)
        {            
            // A Kamikaze hit during its Attack1 or Attack2 animation zeroes its health, calls
            // damage.Active() and always goes on into the stun.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Attack1") || anim.GetCurrentAnimatorStateInfo(0).IsName("Attack2"))
            {
                enemyStat.currentHealth = 0;
                damage.Active();
            }
            else
            {
                int rnd = Random.Range(0, 7);
                if (rnd != 0)
                {
                    return;
                }
            }
            if (nav.isActiveAndEnabled)
            {
                isStun = true;
                anim.SetInteger("TakeDamageID", Random.Range(0, 2));
                anim.SetTrigger("TakeDamage");
                nav.isStopped = true;
                CancelInvoke("WaitStun");
                Invoke("WaitStun", 0.5f);
            }
        }
        else
        {
            if (nav.isActiveAndEnabled)
            {
                isStun = true;
                anim.SetInteger("TakeDamageID", Random.Range(0, 2));
                anim.SetTrigger("TakeDamage");
                nav.isStopped = true;
                CancelInvoke("WaitStun");
                Invoke("WaitStun", 0.5f);
            }
        }
    }

    /// <summary>
    /// Runs only while the agent is enabled. Recovery resumes pursuit at maxSpeed and permanently
    /// widens chaseRange to maxChaseRange.
    /// </summary>
    private void WaitStun()
    {
        if (nav.enabled)
        {
            isShoot = false;
            isStun = false;
            nav.isStopped = false;
            nav.speed = maxSpeed;
            ChangeSpeed(maxSpeed);
            chaseRange = maxChaseRange;
            ChangeStates(States.Pursue);
        }
    }

    /// <summary>
    /// Writes the destination only when a state has requested it. The random delay of 0 to 0.4 s
    /// makes enemies refresh their paths at different times.
    /// </summary>
    IEnumerator UpdateDestination()
    {
        while (!enemyStat.isDead)
        {
            if (isSetDest)
            {
                nav.destination = target.transform.position;
                isSetDest = false;
            }
            yield return new WaitForSeconds(Random.Range(0,0.4f));
        }
    }

    /// <summary>
    /// Public: deals a hit only if the target is still within attackRange at the moment of the
    /// call. Zombie, Melee_droid and Jackson also spawn a random blood effect 2 units above the
    /// target, so blood must be set for them. The target needs a PlayerStat and this object an
    /// EnemyAttack.
    /// </summary>
    public void AttackDamage()
    {
        if (enemyStat.isDead)
        {
            return;
        }
        if (audioSource)
        {
            if(attSound.Length > 0)
                audioSource.PlayOneShot(attSound[Random.Range(0, attSound.Length)], AudioManager.audioManager.sfxVolume);
        }
        if (Vector3.Distance(transform.position, target.transform.position) < attackRange)
        {
            if (enemyType == EnemyType.Zombie || enemyType == EnemyType.Melee_droid || enemyType == EnemyType.Cyborg_Jackson)
            {

                GameObject effect = Instantiate(blood.GetComponent<matList>().pfEffect[Random.Range(0, bloodct)], target.transform.position +Vector3.up *2f , target.transform.rotation);
                if (impactSound.Length > 0)
                {
                    audioSource.PlayOneShot(impactSound[Random.Range(0, impactSound.Length)], AudioManager.audioManager.sfxVolume);
                }
            }
            target.GetComponent<PlayerStat>().ApplyDamage(enemyAttack.attackDamage);
        }
    }

    /// <summary>
    /// Zombies only: within 50 units, and only while no sound is playing, each call has a 1 in 15
    /// chance to play a random idle clip.
    /// </summary>
    public void IdleSound()
    {
        if (enemyStat)
        {
            if (enemyStat.isDead)
            {
                return;
            }
            
        }
        
        if (target)
        {
            float distance = Vector3.Distance(transform.position, target.transform.position);
            if (distance < 50)
            {
                if (audioSource)
                {
                    if(idleSound.Length >0 && enemyType == EnemyType.Zombie)
                    {
                        if (!audioSource.isPlaying)
                        {
                            int rateSoundPlay = Random.Range(0, 15);
                            if (rateSoundPlay == 0)
                            {
                                audioSource.PlayOneShot(idleSound[Random.Range(0, idleSound.Length)], AudioManager.audioManager.sfxVolume);
                            }
                        }                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same rule as IdleSound, using the chase clips.
    /// </summary>
    public void ChaseSound()
    {
        if (enemyStat.isDead)
        {
            return;
        }
        if (target)
        {
            float distance = Vector3.Distance(transform.position, target.transform.position);
            if (distance < 50)
            {
                if (audioSource)
                {
                    if (chaseSound.Length > 0 && enemyType == EnemyType.Zombie)
                    {
                        if (!audioSource.isPlaying)
                        {
                            int rateSoundPlay = Random.Range(0, 15);
                            if (rateSoundPlay == 0)
                            {
                                audioSource.PlayOneShot(chaseSound[Random.Range(0, chaseSound.Length)], AudioManager.audioManager.sfxVolume);
                            }
                        }                        
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// Shots are skipped while the base animator layer is in the Hit1 or Hit2 state; FixedUpdate
    /// clears the request anyway, so a skipped shot is not retried.
    /// </summary>
    void Shoot()
    {
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Hit1"))
        {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Hit2"))
            {
                weapon.Shoot(0f);
            }
        }
    }

    /// <summary>
    /// Turns aiming off, zeroes health and activates the Damage component, then adds to the kill
    /// counter for this type. Melee_droid, Assault_droid and Heavy_droid share one counter;
    /// Cyborg_Kamikaze has no case and updates none.
    /// </summary>
    public void Die()
    {
        if (aimIK)
        {
            aimIK.enabled = false;
        }
        if (damage)
        {
            enemyStat.currentHealth = 0;
            damage.ActiveItSelf();
        }
        switch (enemyType)
        {
            case EnemyType.Zombie:
                GameData.gameData.KillZombies();
                break;
            case EnemyType.Assault_droid:
                GameData.gameData.KillRobot();
                break;
            case EnemyType.Heavy_droid:
                GameData.gameData.KillRobot();
                break;
            case EnemyType.Melee_droid:
                GameData.gameData.KillRobot();
                break;
            case EnemyType.Cyborg_Jackson:
                GameData.gameData.KillJackson();
                break;
            case EnemyType.Cyborg_Jason:
                GameData.gameData.KillJason();
                break;
        }        
    }

}
