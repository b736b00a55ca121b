/*
 * Loads this car's saved boost charge when enabled, drains it by 20 per second while used, and
 * raises OnNoBoost whenever it is used at zero or below.
 */
using System;
using UnityEngine;

public class Boost : MonoBehaviour 
{
	public float boost;
	public Action OnNoBoost;
	
	public void OnEnable()
	{
		boost = PlayerPrefs.GetFloat("Boost"+ Gameplay.I.CarIndex);

	}

	public void OnUseBoost()
	{
		if (boost > 0)
		{
			boost -= (20 * Time.deltaTime);	

		}

		if (boost <= 0)
		{
			if (OnNoBoost != null)
			{
				OnNoBoost();
			}
		}
	}
}
