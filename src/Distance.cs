/*
 * Every frame stores in a static field the straight-line distance from the object tagged
 * DistanceChecker to this object, so it measures displacement, not path length.
 */
using UnityEngine;

public class Distance : MonoBehaviour 
{
	public static float distance;
	public Vector3 lastPosition;
	public bool stopDistanceChecking;
	public string checkPointCache;
	public Transform StartPoint;

	public void Start()
	{
		StartPoint = GameObject.FindGameObjectWithTag("DistanceChecker").transform;
	}

	void Update() 
	{
		returnDistance();	
	}

	public void returnDistance()
	{
		distance = Vector3.Distance(StartPoint.transform.position, transform.position);
	}
}
