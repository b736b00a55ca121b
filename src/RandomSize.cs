/*
 * Scales the object at start by a random factor between 0.5 and 2.5.
 */
using UnityEngine;

public class RandomSize : MonoBehaviour
{
	void Start()
	{
		transform.localScale *= (Random.value * 2 + 0.5f);
	}
}
