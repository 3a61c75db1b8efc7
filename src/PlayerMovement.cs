/*
 * Moves and aims a character that is either the player or, when isFreind is set, an AI companion.
 * The player walks by input through a CharacterController, relative to the camera, and in
 * LateUpdate its cursor follows the mouse and drives AimIK and the body's facing. The companion
 * moves with a NavMeshAgent: a coroutine sends it toward followTarget every half second unless a
 * move-to-point, hold-position or flee order is active. Command buttons set the flags PlayerAttack
 * reads (isAimTarget, isHoldFire) and clear PlayerAttack's lock. The companion aims at its locked
 * target, or at the mouse point while the player moves.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;
using UnityEngine.AI;


public class PlayerMovement : MonoBehaviour {

	private static PlayerMovement instance = null;

    /// <summary>
    /// Same lazy lookup as in PlayerAttack: find one in the scene, otherwise create a GameObject
    /// holding one.
    /// </summary>
    public static PlayerMovement Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(PlayerMovement)) as PlayerMovement;
                if (!instance)
                {
                    GameObject obj = new GameObject();
                    obj.name = "PlayerMovement";
                    instance = obj.AddComponent(typeof(PlayerMovement)) as PlayerMovement;
                }
            }
            return instance;
        }
    }

    private float horizontal;
	private float vertical;

	private CharacterController characterController;
	private Camera cam;
	private Vector3 camForward;
	private Plane playerMovementPlane;

	/// <summary>
	/// objCursor jumps to the raycast hit on each aim update. objCursorTran moves toward it at
	/// speedRotWeapon units per second and is the AimIK target, so the weapon swings instead of
	/// snapping; at 100 units per second and 60 frames per second it moves at most about 1.67 units
	/// a frame.
	/// </summary>
	private GameObject objCursor;
	public GameObject objCursorTran;

	public LayerMask layerMaskTarget;
	public LayerMask layerMaskAimTarget;

	private AimIK aimIK;
	private float speedAcc = 4;
	/// <summary>
	/// Height above the character of the horizontal plane the mouse ray is cast onto to find the
	/// facing direction.
	/// </summary>
	public float yposForPlane = 1.5f;
	public float speed = 8;
	public float speedDiv = 6;
	private float speedRotWeapon = 100;
	private float gravity = -9.81f;

    //Target Movement
    public float stopDist = 8;
    public bool aimAction = false;

    private Vector3 moveDirection = Vector3.zero;

    private PlayerAnimation playerAnimation;
	private PlayerAttack playerAttack;
	public bool isFreind = false;
	public GameObject followTarget;
	private PlayerStat playerStat;
	private MissionManager missionManager;

	Vector3 targetMove;
	NavMeshAgent nav;

	bool isHoldPos = false;
	bool isMoveToPoint = false;
	public bool isAimTarget = false;
	public bool isHoldFire = false;
	bool isFlee = false;

	void Awake()
	{
		characterController = GetComponent<CharacterController> ();
		aimIK = GetComponent< AimIK >();

		playerAnimation = GetComponent<PlayerAnimation>();
		playerAttack = GetComponent<PlayerAttack>();
		playerStat = GetComponent<PlayerStat>();

		// The two order flags are still false at this point, so the agent is fetched only for a
		// companion. nav stays null for the player, whose code paths never use it.
		if (isFreind && !isHoldPos && !isMoveToPoint) {
			nav = GetComponent<NavMeshAgent> ();
		}
	}

	void Start () {
		missionManager = FindObjectOfType<MissionManager>().GetComponent<MissionManager>();

		cam = Camera.main;
		playerMovementPlane = new Plane(transform.up, transform.position + (transform.up * yposForPlane));
		objCursor = new GameObject ("Point Cursor");
		objCursorTran = new GameObject ("Tran Cursor");
		aimIK.solver.target = objCursor.transform;

		// This is a global NavMesh setting, so it raises the pathfinding budget per frame for
		// every agent, not just this one.
		NavMesh.pathfindingIterationsPerFrame = 500;

		StartCoroutine( UpdateLoop() );
	}

	/// <summary>
	/// Re-targets the companion every 0.5 seconds rather than every frame. While the companion is
	/// dead, holding, moving to a point or fleeing, it leaves the agent's path alone.
	/// </summary>
	private IEnumerator UpdateLoop()
	{
		while (true)
		{
			if (isFreind && !playerStat.isDie && !isHoldPos && !isMoveToPoint && !isFlee) {
				nav.stoppingDistance = stopDist;
				nav.destination = followTarget.transform.position;
			}

			yield return new WaitForSeconds( 0.5f );
		}
	}

	public void MoveToPt(  )
	{
		if (isFreind && !playerStat.isDie && isMoveToPoint) {
			nav.stoppingDistance = 1;
			nav.destination = targetMove;
		}
	}

	/// <summary>
	/// Drops PlayerAttack's lock and runs to a navmesh point sampled within 15 units of a random
	/// offset of up to 15 units. isFlee keeps UpdateLoop from sending the agent back to
	/// followTarget until UnFlee runs 2 seconds later.
	/// </summary>
	public void Flee()
	{
		if (isFreind && !playerStat.isDie) {
			playerAttack.lockTarget = null;
			playerAttack.seek = true;
			playerAttack.objInRange = null;

			isFlee = true;
			Vector3 randomPosition = Random.insideUnitSphere * 15;
			NavMeshHit hit;
			NavMesh.SamplePosition( transform.position + randomPosition, out hit, 15, NavMesh.AllAreas );
			targetMove = hit.position;
			nav.stoppingDistance = 1;
			nav.destination = targetMove;
			Invoke ("UnFlee", 2);
		}
	}

	void UnFlee()
	{
		isFlee = false;
	}

	void Update () {
		if (!isFreind) {
			if (!playerStat.isDie) {
				Movement ();
			}
		} else {
			if (!playerStat.isDie) {
				// FollowMe clears both order flags so that UpdateLoop resumes following.
				// HoldPosition leaves the agent without a path, and UpdateLoop then stops giving
				// it one.
				if (cInput.GetButtonDown ("FollowMe")) {
					isMoveToPoint = false;
					isHoldPos = false;
					nav.ResetPath ();
				}

				if (cInput.GetButtonDown ("MovetoPoint")) {
					playerAttack.lockTarget = null;
					playerAttack.seek = true;
					playerAttack.objInRange = null;

					isMoveToPoint = true;
					isHoldPos = false;

					// The target is the followed character's objCursorTran, its weapon cursor.
					// Dropping the lock makes PlayerAttack search again after the move.
					targetMove = followTarget.GetComponent<PlayerMovement> ().objCursorTran.transform.position;
					nav.ResetPath ();

					MoveToPt ( );
				}

				if (cInput.GetButtonDown ("HoldPosition")) {
					isHoldPos = true;
					isMoveToPoint = false;
					nav.ResetPath ();
				}

				if (cInput.GetButtonDown ("HoldFire")) {
					// Toggles on each press; while it is on, PlayerAttack neither seeks nor keeps
					// a lock.
					if (isHoldFire) {
						isHoldFire = false;
					} else {
						isHoldFire = true;
					}
				}

				// While ShoottoPoint is held, PlayerAttack fires on command and LateUpdate aims by
				// the mouse instead of at the locked target.
				if (cInput.GetButton ("ShoottoPoint")) {
					aimAction = true;
					isAimTarget = true;
				} else {
					aimAction = false;
					isAimTarget = false;
				}

				MovementAI ();
			} else if (nav.isActiveAndEnabled) {
				isMoveToPoint = false;
				nav.ResetPath ();
				nav.enabled = false;
			}
		}
	}

	void FixedUpdate()
    {
    }

    void LateUpdate()
    {
		// No aiming takes place while MissionManager shows a dialog.
		if (!missionManager.isShowDialog) {
			if (!isFreind) {
				if (!playerStat.isDie) {
					UpdatePlane ();
				}
			} else {
				if (!playerStat.isDie) {
					if (isAimTarget) {
						UpdatePlane ();
					} else {
						if (playerAttack.lockTarget) {
							// The companion's aim point is the target's Rigidbody centre of mass
							// in world space, so every target needs a Rigidbody.
							UpdatePlaneAI (playerAttack.lockTarget.GetComponent<Rigidbody>().worldCenterOfMass);
						} else {
							// Without a target, the companion copies the mouse aim only while the
							// followed character moves faster than 0.3 and is within 30 units;
							// otherwise it keeps its facing.
							if (followTarget.GetComponent<CharacterController> ().velocity.magnitude > 0.3f && Vector3.Distance (followTarget.transform.position, transform.position) < 30) {
								UpdatePlaneAim ();
							}
						}
					}
				}
			}
		}
    }

	/// <summary>
	/// Casts the mouse ray twice: against the physics layers to place objCursor, and against the
	/// plane to get the point the body turns toward. The body turns only when the mouse moved this
	/// frame, so a still mouse keeps the facing while the cursor and IK target still track whatever
	/// lies under it.
	/// </summary>
	void UpdatePlane()
    {
		playerMovementPlane.normal = transform.up;
		playerMovementPlane.SetNormalAndPosition (transform.up, transform.position + new Vector3 (0, yposForPlane, 0));

		var mouse = Input.mousePosition;
		var rayPoint = ScreenPointToWorldPointOnPlane (mouse, playerMovementPlane, cam);
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

        LayerMask layerMask = aimAction ? layerMaskAimTarget : layerMaskTarget;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
        {
			objCursor.transform.position = hit.point;
		}

		// True when the mask is the Zombie layer's alone, as the aim mask is.
		if (layerMask == 1 << LayerMask.NameToLayer("Zombie")) {
			objCursorTran.transform.position = Vector3.MoveTowards (objCursorTran.transform.position, objCursor.transform.position, speedRotWeapon * Time.deltaTime);
			// Sets the IK target to world height 0 for zombie aiming.
			objCursorTran.transform.position = new Vector3 (objCursorTran.transform.position.x, 0, objCursorTran.transform.position.z);
		} else {
			objCursorTran.transform.position = Vector3.MoveTowards (objCursorTran.transform.position, objCursor.transform.position, speedRotWeapon * Time.deltaTime);
		}

		aimIK.solver.target = objCursorTran.transform;

		Vector3 mag = new Vector3 (Input.GetAxis ("Mouse X"), 0, Input.GetAxis ("Mouse Y"));
		bool bMagnitude = (mag.magnitude > 0);

		if(!bMagnitude)
		{
			return;
		}

		// Only yaw is wanted, so y is zeroed after normalizing; LookAt needs only the direction,
		// not its length.
		Vector3 dirRot = (rayPoint - transform.position).normalized;
		dirRot.y = 0;

		transform.LookAt(transform.position + dirRot, Vector3.up);
	}

	/// <summary>
	/// Same as UpdatePlane, but it turns the body on every call without waiting for mouse movement.
	/// </summary>
	void UpdatePlaneAim()
	{
		playerMovementPlane.normal = transform.up;
		playerMovementPlane.SetNormalAndPosition (transform.up, transform.position + new Vector3 (0, yposForPlane, 0));

		var mouse = Input.mousePosition;
		var rayPoint = ScreenPointToWorldPointOnPlane (mouse, playerMovementPlane, cam);
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

        LayerMask layerMask = aimAction ? layerMaskAimTarget : layerMaskTarget;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
        {
			objCursor.transform.position = hit.point;
		}

		if (layerMask == 1 << LayerMask.NameToLayer("Zombie")) {
			objCursorTran.transform.position = Vector3.MoveTowards (objCursorTran.transform.position, objCursor.transform.position, speedRotWeapon * Time.deltaTime);
			objCursorTran.transform.position = new Vector3 (objCursorTran.transform.position.x, 0, objCursorTran.transform.position.z);
		} else {
			objCursorTran.transform.position = Vector3.MoveTowards (objCursorTran.transform.position, objCursor.transform.position, speedRotWeapon * Time.deltaTime);
		}

		aimIK.solver.target = objCursorTran.transform;

		Vector3 dirRot = (rayPoint - transform.position).normalized;
		dirRot.y = 0;

		transform.LookAt(transform.position + dirRot, Vector3.up);
	}

	/// <summary>
	/// Aims at a given world point: the cursor is placed straight on it, the IK target eases toward
	/// it, and the body yaws to face it.
	/// </summary>
	void UpdatePlaneAI(Vector3 targetPos)
	{
		playerMovementPlane.normal = transform.up;
		playerMovementPlane.SetNormalAndPosition (transform.up, transform.position + new Vector3 (0, yposForPlane, 0));

		if (this == null) {
			return;
		}
			var rayPoint = targetPos;

			LayerMask layerMask = aimAction ? layerMaskAimTarget : layerMaskTarget;

			objCursor.transform.position = targetPos;

			if (layerMask == 1 << LayerMask.NameToLayer("Zombie")) {
				objCursorTran.transform.position = Vector3.MoveTowards (objCursorTran.transform.position, objCursor.transform.position, speedRotWeapon * Time.deltaTime);
				objCursorTran.transform.position = new Vector3 (objCursorTran.transform.position.x, 0, objCursorTran.transform.position.z);
			} else {
				objCursorTran.transform.position = Vector3.MoveTowards (objCursorTran.transform.position, objCursor.transform.position, speedRotWeapon * Time.deltaTime);
			}
				
			aimIK.solver.target = objCursorTran.transform;

			Vector3 mag = new Vector3 (targetPos.x, 0, targetPos.z);
			bool bMagnitude = (mag.magnitude > 0);

			if(!bMagnitude)
			{
				return;
			}

			Vector3 dirRot = (rayPoint - transform.position).normalized;
			dirRot.y = 0;
			transform.LookAt(transform.position + dirRot, Vector3.up);
	}

	/// <summary>
	/// Point at hitInfoDistance along the cast direction from origin; origin (0,0,0), direction
	/// (0,0,4) and distance 3 give (0,0,3).
	/// </summary>
	Vector3 SphereOrCapsuleCastCenterOnCollision(Vector3 origin, Vector3 directionCast, float hitInfoDistance) 
    {
        return origin + (directionCast.normalized * hitInfoDistance);
    }

	Vector3 ScreenPointToWorldPointOnPlane(Vector3 screenPoint, Plane plane, Camera camera) {
	    // Set up a ray corresponding to the screen position
	    Ray ray = camera.ScreenPointToRay(screenPoint);

	    // Find out where the ray intersects with the plane
		return PlaneRayIntersection(plane, ray);
	}

	// Get the point that is clicked
	Vector3 PlaneRayIntersection(Plane plane, Ray ray)
	{
		// dist is how far along the ray the plane lies, and GetPoint returns the origin plus the
		// normalized direction times dist.
		float dist;
		plane.Raycast(ray, out dist);
		return ray.GetPoint(dist);
	}

    /// <summary>
    /// Builds a camera-relative move: the camera's up axis flattened onto the ground serves as
    /// forward, which for a camera tilted downward points up the screen. Input longer than 1 is
    /// clamped, so holding both axes at (1,1), about 1.41 long, moves at normal speed rather than
    /// faster.
    /// </summary>
    void Movement()
    {
        horizontal = cInput.GetAxis("Horizontal");
        vertical = cInput.GetAxis("Vertical");
        aimAction = cInput.GetButton("Aim");
        var crouch = cInput.GetButton("Crouch");

		if(cam != null) {
			camForward = Vector3.Scale(cam.transform.up, new Vector3(1, 0, 1)).normalized;
			moveDirection = vertical * camForward + horizontal * cam.transform.right;
		}
		else
		{
			moveDirection = vertical * Vector3.forward + horizontal * Vector3.right;
		}

        if (moveDirection.sqrMagnitude > 1)
        {
            moveDirection.Normalize();
        }

		// Movement in the character's own frame drives the animator: facing world +x and moving
		// along world +z gives local.z 0 and local.x -1, a strafe to the left.
		Vector3 local = transform.InverseTransformDirection (moveDirection);

		//Update Animator
		playerAnimation.UpdateAnimator_Movement (local.z, local.x, crouch);

        if(crouch)
        {
            // Crouching divides speed by 3.5, so 8 becomes about 2.29 units per second.
            moveDirection *= speed / 3.5f * Time.deltaTime;
        }else
        {
            moveDirection *= speed * Time.deltaTime;
        }
		// Gravity is added as a fixed downward step on top of this frame's move, which presses the
		// controller onto the ground; Move stops it at colliders.
		moveDirection.y += gravity;

		characterController.Move (moveDirection);
    }

	/// <summary>
	/// Reads the agent's velocity instead of input, so the animator follows wherever the
	/// NavMeshAgent walks while the agent moves the body; crouching lowers nav.speed by the same
	/// 3.5 factor. Because this runs after the ShoottoPoint check in Update, the aimAction left for
	/// LateUpdate comes from the Aim button.
	/// </summary>
	void MovementAI()
	{
		var dir = nav.velocity.normalized;
		horizontal = dir.x;
		vertical = dir.z;
		aimAction = cInput.GetButton("Aim");
		var crouch = cInput.GetButton("Crouch");

		moveDirection = vertical * Vector3.forward + horizontal * Vector3.right;

		if (moveDirection.magnitude > 1)
		{
			moveDirection.Normalize();
		}

		Vector3 local = transform.InverseTransformDirection (moveDirection);

		//Update Animator
		playerAnimation.UpdateAnimator_MovementAI (local.z, local.x, crouch);

		if(crouch)
		{
			moveDirection *= speed / 3.5f * Time.deltaTime;
			nav.speed = speed / 3.5f;
		}else
		{
			moveDirection *= speed * Time.deltaTime;
			nav.speed = speed;
		}
	}
}
