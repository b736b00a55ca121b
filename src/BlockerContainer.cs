using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BlockerContainer : MonoBehaviour 
{
	public NavMeshAgent Navmesh;
	public Health health;
	public Distance distance;
	public GameObject enemyRagDoll;
	public Transform target;
		
	public enum States {Idle, Walk, Run, Attack}
	public StateMachine<States> sm;
	public Animation zombieAnimations;
	
	//Vars that control where the enemy model is located in the world, if dead this is used to tell
	//the ragdoll enemy where to be spawned in.
	private Vector3 newPosition;
	
	public float distanceToAttack;
	bool dead = false;	//used so the enemy no longer plays attack animation within a pause where enemy is supposed to be dead
	//spawn a ragdoll that can be used as an effect
	
	private void Start () 
	{		
		// Throws if no object tagged "Player" exists when this starts, since the lookup result is
		// used directly.
		target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();

		//Sets the attack animation to replay forever
		zombieAnimations["attack1"].wrapMode = WrapMode.Loop;
			
		//Tells Zombie enemy that once it has no health, run OnDead function
		health.OnNoHealth += OnDead;
			

		//Creates a new idle state with nothing set to happen with it yet
		sm = new StateMachine<States>();
		sm[States.Idle] = new State(null);
		sm[States.Walk] = new State(null);
		sm[States.Run] = new State(Run_Enter);
		// Entering Attack halts the agent and leaving it resumes the path, so the zombie stands
		// still only while attacking.
		sm[States.Attack] = new State(Attack_Enter, null, Attack_Exit);
		
		SetState(States.Run);
		
		//Updates the nav mesh to track towards the position of the target current player
		StartCoroutine(updateNavMesh());
	}
	
	void Attack_Enter()
	{
		Navmesh.Stop(true);
		//Plays attack on enter
		zombieAnimations.Play("attack1");
		
	}
	void Attack_Exit()
	{
		//Resumes the path towards target
		Navmesh.Resume();		
	}
	void Run_Enter()
	{
		//Sets the zombie run animation to that of zombieRun
		zombieAnimations.Play("zombieRun");
	}
	
	void OnDead()
	{
		// A second hit before the destroy takes effect spawns no second ragdoll.
		if (dead) return;
		// Set first so that Update and the repath loop stop acting on this zombie.
		dead = true;			//Sets the zombie status to dead

		//Destroys the zombie model and navmesh agent
		Destroy(GetComponent<CharacterController>());
		Destroy(GetComponent<NavMeshAgent>());

		//Plays the death animation on the zombie
		zombieAnimations.Play("fallToFace");
		
		//Gets the position of the zombie before destroying it, so it can be replicated for the ragdoll
		newPosition = this.transform.position;
			
		//Spawns a ragdoll that has the same properties as the zombie for an effect
		GameObject ragDoll = (GameObject)Instantiate(enemyRagDoll, transform.position, transform.rotation);	
			
		//Sets the ragdoll position to where the zombie originally was
		ragDoll.transform.position = newPosition;
			
		//Destroy the zombie
		Destroy(this.gameObject);					
	}
		
	private void Update () 
	{
		// The state machine is updated even after death; only the range check below is skipped.
		sm.UpdateState();

		//Running this code only if the enemy is not dead
		if (!dead)
		{
			distanceToAttack = Vector3.Distance(this.transform.position, target.transform.position);

			//If the player is within range then state should be set to attack (it will automaticaly be set to run if outside the range)
			if(distanceToAttack < 4)
			{
				SetState(States.Attack);
			}
			else
			{
				SetState(States.Run);
			}
		}	

	}

	//Updates the position of the nav mesh to that of the current target position
	IEnumerator updateNavMesh()
	{
		//Waits a small random time to ensure the zombies dont move all at once
		yield return new WaitForSeconds(Random.value * 2f);

		while(dead == false)
		{
			//Waits two seconds
			yield return  new WaitForSeconds(2f);

			//Updates the nav mesh position
			Navmesh.SetDestination(target.position);
		}
	}

	//Exposes a way to change the state of the enemy
	public void SetState(States states)
	{
		sm.SetState(states);
	}
	
	//Triggered when any object, kinematic object or rigidbody object, with a collider marked as a trigger, comes into contact with this object
	//this object/enemy was changed to be a trigger, since the player was lagging movements when youd attack them
	void OnTriggerEnter(Collider collision)
	{
		//Checks if the object is a PLAYER or a BULLET
		if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Bullet")
		{
			//Only debugs if the object is a bullet
			if(collision.gameObject.tag == "Bullet")
			{
				Debug.Log ("Hit by bullet");
			}

			//Triggers the enemy's death straight away
			health.OnNoHealth();
		}
	}
}
