/*
 * Drives a hostage that wanders on the NavMesh until Safe is called, then runs to targetSafe and
 * destroys itself on arrival. A coroutine started in Start runs one state step per frame. Idle
 * picks a random nearby point and hands over to Walk, Walk pauses at the point before going back
 * to Idle, and both switch to Run once isSafe is set. ChangeSpeed eases the Animator's Speed
 * toward the ratio of agent speed to base speed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class Hostage : MonoBehaviour {

	public enum States{
		Idle,
		Walk,
		Run
	}

	public States states;

	private NavMeshAgent nav;
	private Animator anim;
	public Transform targetSafe;
	public float maxSpeed;

	public float randomPosRange = 3.0f;

	public float speed= 5.0f;
	public float accSpeed = 1.0f;

	private bool isSafe;
	private bool isReach;

	private float wait;

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator>();

		nav = GetComponent<NavMeshAgent>();

		nav.avoidancePriority = Random.Range(2,100);
		// With speed 5, maxSpeed is 10 and wandering uses 2.5, so ChangeSpeed gets a ratio of 2
		// when running and 0.5 when walking.
		maxSpeed = speed * 2;

		nav.speed = speed/2;

		NavMesh.pathfindingIterationsPerFrame = 400;

		wait = 0;
		StartCoroutine(UpdateLoop());
	}

	void FixedUpdate(){
	}

	IEnumerator UpdateLoop ()
	{ 
		// Only RunToSafeArea sets isReach, so the loop runs until the hostage reaches the safe
		// point.
		while(isReach == false){

		switch (states)
			{
			case States.Idle:
				Idle();
				break;
			case States.Walk:
				Walk();
				break;
			case States.Run:
				Run();
				break;
			}

			yield return null;
		}
		StopCoroutine(UpdateLoop());
	}

	void Idle(){

		Vector3 randomPos = Random.insideUnitSphere * randomPosRange;

		NavMeshHit hit;

		// The random offset is snapped to the nearest NavMesh point within the same range.
		NavMesh.SamplePosition( transform.position + randomPos, out hit , randomPosRange, NavMesh.AllAreas);

		nav.destination = hit.position;

		if(isSafe){
			nav.speed = maxSpeed;

			ChangeSpeed(nav.speed/speed);
			SetTargets();

			ChangeStates(States.Run);
			wait = 0;

			return;
		}
		ChangeStates(States.Walk);
		// Integer Random.Range excludes its upper bound, so the pause at the next stop is 1 to 4
		// seconds.
		wait = Random.Range(1,5);

	}

	void Walk(){

		if(isSafe){

			nav.speed = maxSpeed;

			ChangeSpeed(nav.speed/speed);
			SetTargets();

			ChangeStates(States.Run);
			wait = 0;

			return;
		}

			// Once the agent has slowed and reached its stopping distance, the animation eases to
			// 0 and wait counts down before the next Idle pick.
			if (nav.velocity.sqrMagnitude < 3.0f) {
					if (nav.remainingDistance <= nav.stoppingDistance && !nav.pathPending) {
					
							ChangeSpeed(0.0f);
							if (wait > 0) {

									if (isSafe) {

											nav.speed = maxSpeed;

											ChangeSpeed (nav.speed / speed);
											SetTargets ();

											ChangeStates (States.Run);
											return;
									}
		               			wait -= Time.deltaTime;
									return;
							}

							nav.speed = speed/2;
							ChangeStates(States.Idle);
							return;
					}
			} else {
					ChangeSpeed(nav.speed/speed);
			}
	}

	void Run(){

		RunToSafeArea();
	}


	void ChangeSpeed(float newSpeed){
		
		// Multiply stays 1 at or below base speed; running at ratio 2 gives 1.5.
		if(nav.speed/speed  > 1){
			anim.SetFloat("Multiply",nav.speed/speed-0.5f);
		}else{ 
			anim.SetFloat("Multiply",1);
		}


		// Speed moves toward newSpeed by at most Time.deltaTime*accSpeed per call and is clamped
		// at newSpeed, so with accSpeed 1 going from 0 to 2 takes two seconds.
		if(anim.GetFloat("Speed") > newSpeed){
			float curSpd = anim.GetFloat("Speed");
			curSpd -= Time.deltaTime*accSpeed;

			if(curSpd <= newSpeed){
				curSpd = newSpeed;
			}

			anim.SetFloat("Speed",curSpd);
		}

		if(anim.GetFloat("Speed") < newSpeed){
			float curSpd = anim.GetFloat("Speed");
			curSpd += Time.deltaTime*accSpeed;
		
			if(curSpd >= newSpeed){
				curSpd = newSpeed;
			}

			anim.SetFloat("Speed",curSpd);
		}
	}

	public void Safe(){
		isSafe = true;
		SetTargets();
	}


	void ChangeStates(States st){
		states = st;
	}


	void SetTargets(){

		NavMeshHit hit;
		NavMesh.SamplePosition( targetSafe.position, out hit, 1, NavMesh.AllAreas);

		nav.destination = hit.position;

		Debug.Log("Meet");
	}


	void RunToSafeArea(){
		if (nav.remainingDistance <= nav.stoppingDistance && !nav.pathPending) {
			isReach = true;

			ChangeSpeed(0.0f);
			DestroyObject(gameObject);
					
		}else if(nav.velocity.sqrMagnitude > 0.001f){
			Debug.Log("go");
			nav.speed = maxSpeed;
			ChangeSpeed(nav.speed/speed);
		}

	}
}
