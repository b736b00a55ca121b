/*
 * When an enemy-tagged collider enters this trigger, invokes that enemy's no-health event directly
 * without checking its health.
 */
using UnityEngine;

public class rearTriggerScript : MonoBehaviour {

	void OnTriggerEnter(Collider collision){
		if (collision.tag == "Enemy") {
			Debug.Log ("Trigger hit");
			collision.GetComponent<Health> ().OnNoHealth.Invoke ();
		}

	}
}
