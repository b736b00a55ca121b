/*
 * Calls enemyCreator.CreateZombiesForSpawn3 when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class SpawnWave3 : MonoBehaviour {
		
public EnemyCreator enemyCreator;

	void OnTriggerEnter(Collider collision){
		if(collision.tag == "Player"){
			enemyCreator.CreateZombiesForSpawn3();
		}
	}
}
