/*
 * Drives one zombie through a four-state machine. It waits at its spawn point, checking once a
 * second until the current car is within 100 units, then chases it with the NavMesh agent. It
 * attacks within 4 units and switches to a ragdoll once Health reports a value below zero. While
 * chasing, it re-targets the agent once a second after a random start delay of 0 to 2 s. Player
 * collisions and trigger hits subtract health and can award bonus points, and the kill and bonus
 * totals are static, so all enemies share them.
 */
using System.Collections;
using UnityEngine;

public class EnemyContainer : MonoBehaviour
{
	public enum EnemyType
	{
		Walker,
		Crawler,
		Blocker
	}

	public enum States
	{
		WaitForPlayerToGetClose,
		RunTowardsPlayer,
		AttackPlayer,
		RagdollDeath
	}

	private const float CHASE_DISTANCE = 100f;
	private const float DAMAGE_MULTIPLIER = 2f;
	private const float ATTACK_DISTANCE = 4f;
	public NavMeshAgent Navmesh;
	public Health health;
	public Distance distance;
	public GameObject bloodSplatter;
	public Transform ThisT { get; private set; }
	private Vector3 _startPos;
	private Collider[] colliders;
	private Rigidbody[] rigidbodies;
	public Rigidbody mainRigidbody;
	private bool IsDead { get { return sm.ActiveStateEnum == States.RagdollDeath;  } }
	public int speed;
	public StateMachine<States> sm;
	public EnemyType enemyType;
	public static int zombiesKilled;
	public static int bonusPoints;
	
	private float distanceFromTarget;
	
	private void Awake()
	{
		ThisT = transform;
		health = GetComponent<Health>();
		
		switch(this.enemyType)
		{
			case EnemyType.Blocker:
				// Each type starts at 20, so this assignment fires Health's change event with a
				// delta of 0 − 20 = −20.
				health.Cnt = 20;
				break;
			case EnemyType.Crawler:
				health.Cnt = 20;
				break;
			case EnemyType.Walker:
				health.Cnt = 20;
				break;
		}
		
		Navmesh = GetComponent<NavMeshAgent>();
		colliders = GetComponentsInChildren<Collider>();
		rigidbodies = GetComponentsInChildren<Rigidbody>();
		_startPos = ThisT.position;
	}

	private void Start()
	{
		
		Gameplay.I.AllEnemies.Add (this);
		
		animation["attack1"].wrapMode = WrapMode.Loop;

		health.OnNoHealth += delegate { SetState(States.RagdollDeath); };
		sm = new StateMachine<States>();
		// Idle has only an enter action, and its CR_IdleToRun coroutine makes the switch to
		// RunTowardsPlayer.
		sm[States.WaitForPlayerToGetClose] = new State(Idle_Enter);
		sm[States.RunTowardsPlayer] = new State(Run_Enter, Run_Update);	
		sm[States.AttackPlayer] = new State(Attack_Enter, Attack_Update, Attack_Exit);
		sm[States.RagdollDeath] = new State(Dead_Enter, null, Dead_Exit);
		
		SetState(States.WaitForPlayerToGetClose);
	}

	private void Deactivated_Enter()
	{}

	private void Deactivated_Exit()
	{}

	private void Idle_Enter()
	{
		StartCoroutine(CR_IdleToRun());
		ThisT.position = _startPos;
	}

	private IEnumerator CR_IdleToRun()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);

			 UpdateDistance();
			if (distanceFromTarget < CHASE_DISTANCE)
			{
				sm.SetState(States.RunTowardsPlayer);
				break;
			}
		}
	}

	private void UpdateDistance()
	{
		distanceFromTarget = Vector3.Distance(ThisT.position, Gameplay.I.CurrentCarT.position);
	}

	private void Run_Update()
	{
		UpdateDistance();
		
		// Run switches to attack below 4 units and Attack_Update switches back above 4, so at
		// exactly 4 the current state holds.
		if (distanceFromTarget < ATTACK_DISTANCE)
		{
			SetState(States.AttackPlayer);
		}
 	}
	
	private void Attack_Update()
	{
		UpdateDistance();

		if (distanceFromTarget > ATTACK_DISTANCE)
		{
			SetState(States.RunTowardsPlayer);
		}
	}
	
	private void Attack_Enter()
	{
		Navmesh.Stop(true);
		if(enemyType == EnemyType.Walker || enemyType == EnemyType.Blocker)
		{
			animation.Play("attack1");
		}
		else
		{
			animation.Play("crawl");
		}
	}
	
	private void Attack_Exit()
	{
		Navmesh.Resume();
	}
	
	private void Run_Enter()
	{
		Navmesh.Resume();
		StartCoroutine(CR_UpdateNavMesh());

		if(enemyType == EnemyType.Walker || enemyType == EnemyType.Blocker)
		{
			animation.Play("zombieRun");
		}
		else
		{
			animation.Play("crawl");
		}
	}

	/// <summary>
	/// Swaps the animated agent for a physics ragdoll. The agent, animation and this script are
	/// turned off. Child colliders and rigidbodies take over, while the root's own collider and
	/// rigidbody stop colliding. The object is destroyed after 5 seconds.
	/// </summary>
	private void Dead_Enter()
	{
		zombiesKilled++;
		Navmesh.Stop(true);
		Navmesh.enabled = false;
		animation.enabled = false;
		GetComponent<EnemyContainer>().enabled = false;
		
		gameObject.AddComponent<FixedJoint>();
		
		Instantiate(bloodSplatter, transform.position, transform.rotation);
		
		foreach (Collider col in colliders)
		{
			col.collider.enabled = true;
		}
		
		gameObject.collider.enabled = false;
		
		foreach (Rigidbody rb in rigidbodies)
		{
			rb.detectCollisions = true;
		}
		
		rigidbody.detectCollisions = false;
		
		Destroy(gameObject, 5.0f);
	}

	private void Dead_Exit()
	{}

	private void DisableRigidbodies()
	{
		foreach (Collider col in colliders)
		{
			col.collider.enabled = true;
		}
		
		foreach (Rigidbody rb in rigidbodies)
		{
			rb.detectCollisions = false;
		}
		
		Destroy(GetComponent<FixedJoint>());
		rigidbody.detectCollisions = true;
		gameObject.collider.enabled = false;
		animation.enabled = true;
	}

	
	private void Update()
	{
		sm.UpdateState();
	}

	#region Coroutines

	private IEnumerator CR_UpdateNavMesh()
	{
		// The random 0–2 s delay keeps enemies that start running on the same frame from all
		// re-pathing on the same frame.
		yield return new WaitForSeconds(Random.value*2);
		
		while (!IsDead)
		{
			yield return new WaitForSeconds(1);
			
			if (Navmesh.enabled)
			{
				Navmesh.SetDestination(Gameplay.I.CurrentCarT.position);
			}
		}
	}
	#endregion

	public void SetState(States states)
	{
		sm.SetState(states);
	}
	
	private void OnCollisionEnter(Collision collision)
	{	
		// Hits are ignored while the post-game stats panel's alpha is exactly 1.
		if (collision.gameObject.tag == "Player" && PPostGameStats.I.PT.Alpha != 1f)
		{
			float damage = collision.relativeVelocity.magnitude;
			
			// Damage is impact speed times 2, and above 28 the hit also shows the notice and adds
			// 10 bonus points; for example, speed 30 deals 60, enough to kill a 20-health enemy.
			if (collision.relativeVelocity.magnitude > 28)
			{
				PHitscreenNotifications.I.PT.FadePanelIn(0.7f);
				PHitscreenNotifications.I.ShowHitNotification();
				bonusPoints += 10;				
			}
			health.Cnt -= damage * DAMAGE_MULTIPLIER;
		}
	}
	
	private void OnTriggerEnter(Collider collision)
	{
		// Trigger hits need a forward speed of at least 6 and deal a flat 40, twice the starting
		// health.
		if (collision.gameObject.tag == "Player" && !(PPostGameStats.I.PT.Alpha == 1f) && Gameplay.I.CurrentCar.GetComponent<CarControl>().forwardSpeed >= 6)
		{
			Debug.Log("Name hit the trigger is " + collision.gameObject.name);
			
			PHitscreenNotifications.I.PT.FadePanelIn(0.7f);
			PHitscreenNotifications.I.ShowHitNotification();
			bonusPoints += 10;	
			health.Cnt -= 40;
		}
	}
}
