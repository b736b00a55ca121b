using UnityEngine;

public class CheckPointScriptAdd : MonoBehaviour 
{
	public CheckPointScript myCurrentPlayer;
	
	void OnEnable()
	{
		// Cached only when enabled. A car swapped in later is not picked up until this checkpoint
		// is re-enabled.
		myCurrentPlayer = Gameplay.I.CurrentCar.GetComponent<CheckPointScript>();
	}
	
	//Check point script code, attached to each checkpoint (just cubes atm) to check if the cube entered was a player
	void OnTriggerEnter(Collider collision)
	{
		//Checks that the collider is the player
		if(collision.tag == "Player")
		{
			//Sets that checkpoint to be the new checkpoint
			myCurrentPlayer.currentCheckPoint = this.collider;
		}
	}
}
