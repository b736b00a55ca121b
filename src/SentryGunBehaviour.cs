/*
 * Aims a turret at the first enemy collider within range and fires a raycast shot when the
 * cooldown allows and ammo remains. Update calls FindTarget every frame; it scans a sphere, picks
 * a target with GetEnemy, turns topBody toward it and calls Fire, which sets the next allowed fire
 * time and spends ammo.
 */
using UnityEngine;

public class SentryGunBehaviour : MonoBehaviour {
   
	public Collider[] enemies;
    public Transform rayOrigin;

    public float turnSpeed;
    public float turretSightRadius;
    public Ray ray;
    public RaycastHit hit;
    public Transform topBody;
    public Transform ThisT { get; private set; }

    public void OnEnable()
    {
        audioSource = audio;
        audioSource.clip = gunshot;
        // A car with no saved ammo reads 0, so its turret never aims or fires.
        ammo = PlayerPrefs.GetInt("Ammo" + Gameplay.I.CarIndex);
        Debug.Log("Current Ammo amount is " + ammo);
		
		turretSightRadius = 25f;
    }

    public AudioSource audioSource;
    public AudioClip gunshot;
    public float nextFire;
    public float fireRate;
    public int ammo;

	
    public void Update()
    {
        FindTarget();
    }
	

	public void FindTarget(){
	
		// nextFire only moves forward in Fire, so when no target is found the sphere scan repeats
		// every frame.
		if(PerT.I.TimeSec > nextFire){
			
			Debug.Log("�3");
        enemies = Physics.OverlapSphere(transform.position, turretSightRadius);
		
         if(enemies == null || enemies.Length == 0){
           return;
		 }
		 
		 var target = GetEnemy();		 
		 	 
		 if(target == null){
		 return;
		 }
		 
		 // With 10 spent per hit, starting ammo of 35 allows shots at 35, 25, 15 and 5; ammo then
		 // reads -5 and firing stops.
		 if(ammo > 0){
			
			if(topBody == null){
				// Without a separate turret top, the whole object turns, and the ray starts from
				// its own position.
				topBody = transform;
				}
			topBody.LookAt(target.gameObject.transform.position);
			Debug.Log("Target hit is: " + target.name);
            Fire(target);
			}
		}
	}
	
	Collider GetEnemy(){
		
		foreach (var enemy in enemies)
		{
         // The first Enemy-tagged collider in OverlapSphere order is chosen, not the closest one.
         if(enemy.collider.tag == "Enemy"){			
		 return enemy;
        }		
		}		
		return null;
	}

	
    public void Fire(Collider target)
    {
        nextFire = PerT.I.TimeSec + fireRate;
		
		
		
        // The ray follows the turret top's forward after LookAt. Ammo (10 per shot) is spent when
        // it hits something, and damage (200) only when that is the target.
        if (Physics.Raycast(topBody.position, topBody.forward, out hit))
        {
		if(audioSource == null){
			audioSource = GetComponent<AudioSource>();
		}
        // A shot that lands while the clip is still playing does not restart it.
        if (!audioSource.isPlaying && gunshot != null)
        {
            audioSource.Play();
            
        }
		Debug.Log("AudioPlay");
		
        ammo -= 10;
		
		if (hit.collider == target)
		{
		target.collider.gameObject.GetComponent<Health>().Cnt -= 200;
		target.collider.rigidbody.AddForce((target.transform.position - topBody.position).normalized * 2);
		}
		}
	}
}
