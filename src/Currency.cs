/*
 * Starts from the shared upgrade-screen balance and adds distance times kills, truncated to int,
 * after each round; for example, 120.7 × 3 adds 362.
 */
using UnityEngine;

public class Currency : MonoBehaviour
{
	public float availableCurrency;
	public int moneyAfterRound;
	
	void Start()
	{
		availableCurrency = PUpgrades.availableCurrency;
	}

	public void SetMoney(float distanceTravelled, int enemiesKilled)
	{
		moneyAfterRound = (int)(distanceTravelled*enemiesKilled);
		availableCurrency += moneyAfterRound;
		
		moneyAfterRound = 0;
	}
}
