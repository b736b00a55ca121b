using UnityEngine;

public class rearTriggerScript : MonoBehaviour {

	void OnTriggerEnter(Collider collision){
		if (collision.tag == "Enemy") {
			Debug.Log ("Trigger hit");
			// The kill goes through OnNoHealth rather than through any damage step.
			GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyContainer> ().health.OnNoHealth.Invoke ();
		}

	}
}
