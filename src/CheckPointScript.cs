using UnityEngine;

public class CheckPointScript : MonoBehaviour 
{
	//This could be a collider, this does not need to be a seperate script
	public Collider currentCheckPoint;	//Cube that is the current checkpoint off the player
	
	/// <summary>
	/// Any z from 100 to 275 degrees counts as overturned. The car is flipped 180 degrees about its
	/// own z axis, so z 200 becomes 20.
	/// </summary>
	void ResetToCurrentCheckpoint()
	{
		//If the player is rotated at all (but still not fully upright, causes an error otherwise)
		if(this.transform.eulerAngles.z >= 100 && this.transform.eulerAngles.z <= 275)
		{
			Debug.Log ("Calling the rotation part");
			//Resets the player to be the same position as their current checkpoint position, and 180 more (upside down)
			this.transform.position = currentCheckPoint.transform.position;
			this.transform.Rotate(0, 0, 180);
			
			//This should stop the player just flipping past the inverse gravity when they reset (not beign used atm, just stops them when they reset)
			Rigidbody[] allRigidBodies = GetComponentsInChildren<Rigidbody>();
			foreach(Rigidbody aRigidBody in allRigidBodies)
			{
				//Setting the rigidbody velocity to 0, so the player does not just flip backwards enjoying the resistance being cheated
				aRigidBody.velocity = new Vector3(0, 0, 0);
			}
		}

		//Standard position is called when the player position is in between 360 and 0 degrees (not upside down)
		else
		{
			Debug.Log ("Standard position called");
		}
		//This fixes to reset player to be standing up without the checkpoint affecting the rotation. This code runs seperately to the one above, because while upside down the camera gets messed up, so it has to be fixed while its upside down. Also adding the fix above, means the players ending position changes slightly each time they reset.
		if(this.transform.eulerAngles.z >= 80 && this.transform.eulerAngles.z <= 99)
		{
			this.transform.Rotate(0, 0, 90);
		}
		
		if(this.transform.eulerAngles.z >= 261 && this.transform.eulerAngles.z <= 280)
		{
			this.transform.Rotate(0, 0, 90);
		}
		
		//These are in all situaions
		//Resets the player to be the same position as their current checkpoint position

		this.transform.position = currentCheckPoint.transform.position;
		
		//This should stop the player just flipping past the inverse gravity when they reset (not beign used atm, just stops them when they reset)
		Rigidbody[] theRigidBodies = GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody eRigidBody in theRigidBodies)
		{
			//Setting the rigidbody velocity to 0, so the player does not just flip backwards enjoying the resistance being cheated
			eRigidBody.velocity = new Vector3(0, 0, 0);
		}
	}
	
	void Update () 
	{
		
	}
}
