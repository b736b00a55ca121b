/*
 * Colours this object's renderer, or failing that a child's, with a random colour on a per-object
 * material copy at start.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour
{
	void Start()
	{
		Renderer myRenderer = renderer;
		if (myRenderer == null)
		{
			myRenderer = GetComponentInChildren<Renderer>();
		}
		
		if (myRenderer != null)
		{
			myRenderer.material.color = new Color(Random.value, Random.value, Random.value);
		}
	}
}
