/*
 * Feeds movement, damage, death, weapon actions and weapon choice into the Animator on this
 * object, reachable through a lazily found or created singleton. Awake takes the avatar from a
 * child Animator so that only one Animator drives the character, and Start resolves the layer
 * index used when dying.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{  
	private static PlayerAnimation instance = null;
	public static PlayerAnimation Instance {
	get {
	        // A PlayerAnimation already in the scene is reused; if there is none, a new GameObject
	        // is created to hold one.
	        if (!instance) {
	            instance = FindObjectOfType (typeof(PlayerAnimation)) as PlayerAnimation;			
				if (!instance) {
					GameObject container = new GameObject();
					container.name = "PlayerAnimation";
					instance = container.AddComponent (typeof(PlayerAnimation)) as PlayerAnimation;
				}
			}
			
		    return instance;
		}
	}

 	private PlayerMovement playerMovement;
 	private Animator anim;
 	int layer_Base, layer_WeaponAction;
	bool bCrouching;

	void Awake() {

		// This must come before SetupAnimator, which reads playerMovement.speed and speedDiv.
		playerMovement = GetComponent<PlayerMovement>();
		SetupAnimator ();
	}

	void Start() {

		layer_Base = anim.GetLayerIndex("Base Layer");
		layer_WeaponAction = anim.GetLayerIndex("Weapon Action");
	}

	void Update() {


	}

	void SetupAnimator() {

		anim = GetComponent<Animator>();

		// get character animator array
		Animator[] animators = GetComponentsInChildren<Animator>();

		// GetComponentsInChildren also returns this object's own Animator, which is why it is
		// skipped; only the first other Animator is used.
		foreach (Animator animator in animators) {           

			if(animator != anim) {

				anim.avatar = animator.avatar;

				// workaround for error appear with deleting animationcomponent at the end of the frame
				Destroy(animator); 
				break;
			}      
		}

		anim.SetFloat ("Multiply", playerMovement.speed / playerMovement.speedDiv);
	}

	public void UpdateAnimator_Movement(float forwardAmount, float turnAmount, bool crouching) {

		// The 0.1 damping time smooths Forward and Turn toward the new values over successive
		// frames.
		anim.SetFloat ("Forward", forwardAmount, 0.1f, Time.deltaTime);
		anim.SetFloat ("Turn", turnAmount, 0.1f, Time.deltaTime);
		anim.SetBool ("Crouch", crouching);

		bCrouching = crouching;
	}

	public void UpdateAnimator_MovementAI(float forwardAmount, float turnAmount, bool crouching) {

		anim.SetFloat ("Forward", forwardAmount, 0.1f, Time.deltaTime);
		anim.SetFloat ("Turn", turnAmount, 0.1f, Time.deltaTime);
		anim.SetBool ("Crouch", crouching);

		bCrouching = crouching;
	}

	public void UpdateAnimator_TakeDamage() {

		anim.SetTrigger("TakeDamage");
	}

	public void UpdateAnimator_Die() {

		// Lowers the Weapon Action layer to 0.1 so the death animation on the base layer is what
		// shows.
		anim.SetLayerWeight(layer_WeaponAction, 0.1f);
		anim.SetTrigger("Die");
	}

		public void UpdateAnimator_Shoot () {
		
				anim.SetTrigger("Shoot");
		}

		public void UpdateAnimator_Reload () {
		
					anim.SetTrigger("Reload");
		}

		public void UpdateAnimator_ThrowG () {
		
		anim.SetTrigger("ThrowG");
	}

			public void UpdateAnimator_Assault () {

					// WeaponID is 0 for assault, 1 for rifle, 2 for heavy and 3 for RPG.
					anim.SetInteger("WeaponID",0);
		}
		
			public void UpdateAnimator_Rifle () {
		
					anim.SetInteger("WeaponID",1);
		
		}
		
			public void UpdateAnimator_Heavy () {
		
					anim.SetInteger("WeaponID",2);
		}

					public void UpdateAnimator_RPG () {
		
					anim.SetInteger("WeaponID",3);
		}

}
