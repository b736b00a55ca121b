/*
 * Lets the player press R to move the car back to a nearby checkpoint. A coroutine reschedules
 * itself every half second and remembers a checkpoint within 14 units.
 */
using UnityEngine;
using System.Collections;

public class resetCarPosition : MonoBehaviour {

	public Transform[] checkPoint;
	public GameObject closest;
	int i;

	// Use this for initialization
	void Start () {
		checkPoint = GameObject.Find ("CheckPointHolder").GetComponentsInChildren<Transform>();
		// GetComponentsInChildren includes the holder's own transform at index 0, so index 1 is
		// the first child.
		closest = checkPoint [1].gameObject;
		StartCoroutine (DistanceCheck ());
	}
	

	void Update () {
		if (Input.GetKeyDown (KeyCode.R)) {
			ResetCar();
		}
	}

	IEnumerator DistanceCheck()
	{
		// When several checkpoints are in range, the last one in the array wins. If none is in
		// range, the earlier choice stays.
		foreach (Transform go in checkPoint) {
			i += 1;
			if (Vector3.Distance (go.transform.position, transform.position) < 14) {
				closest = go.gameObject;
				Debug.Log(closest +"Index"+ i);
			}
		}
		i = 0;
		yield return new WaitForSeconds(0.5f);
		StartCoroutine (DistanceCheck());
	}

	void ResetCar(){
		transform.position = closest.transform.position;
		// The rotation is reset to identity, not to the checkpoint's rotation.
		transform.rotation = Quaternion.identity;
	}
}
