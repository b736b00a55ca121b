/*
 * Burns fuel every frame at 0.1 × multiplier per second, with the multiplier set on enable by car
 * type (20, 13 or 7), and ends the round when the tank empties; a Basic car burns 2 units per
 * second.
 */
using System;
using UnityEngine;

public class Fuel : MonoBehaviour 
{
	public float fuel;
	public int multiplyer;
	public Action OnNoFuel;
	private bool roundEnded;

	void Update() 
	{
		OnUseFuel(multiplyer);	
	}

	public void OnEnable()
	{
		roundEnded = false;
		fuel = PlayerPrefs.GetFloat("Fuel"+ Gameplay.I.CarIndex);
		if (Gameplay.I.CurrentCarContainer.carType == CarContainer.CarTypes.Basic)
		{
			multiplyer = 20;
		}
		if (Gameplay.I.CurrentCarContainer.carType == CarContainer.CarTypes.Medium)
		{
			multiplyer = 13;
		}
		if (Gameplay.I.CurrentCarContainer.carType == CarContainer.CarTypes.Advanced)
		{
			multiplyer = 7;
		}
	}

	public void OnUseFuel(int multiplyer)
	{
		if (fuel > 0)
		{
			fuel -= (0.1f * multiplyer * Time.deltaTime);	
		}
		
		if (fuel <= 0 && !roundEnded)
		{
			// The round ends once a tank; OnEnable refills it for the next round.
			roundEnded = true;
			Gameplay.I.EndRound();
		}
	}
}
