/*
 * Writes progress to PlayerPrefs under keys that other code reads back, such as CarUnlocked,
 * CarIndex and Ammo. Unlock flags are saved for every unlocked car, while the upgrade and stat
 * values are saved only for the current car, with its index added to each key. Currency, the
 * chosen car index and days passed are stored once, for the whole game.
 */
using UnityEngine;

public class SaveAndLoad : ALRORIOSingleton<SaveAndLoad> {

	
	//Saving method. Define variables in double quotes to be searched for / stored upon loading //

    public void SaveGame()
    {
        for (int i = 0; i < Gameplay.I.allVehicleProperties.Length; i++)
        {
            // Only unlocked cars are written, as 1; a locked car's key is left untouched, and
            // Gameplay reads a missing key as 0, meaning locked.
            if (Gameplay.I.allVehicleProperties[i].isUnlocked)
            {
                PlayerPrefs.SetInt("CarUnlocked" + i, 1);
            }
        }

        PlayerPrefs.SetFloat("Currency", PUpgrades.availableCurrency);
        // Gameplay.Start reads this key back to choose the car, falling back to 0.
        PlayerPrefs.SetInt("CarIndex", Gameplay.I.CarIndex);

        // Each key ends with the car index, so with CarIndex 2 this writes Fuel2 and other cars
        // keep their own values.
        PlayerPrefs.SetFloat("Fuel" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentFuel);
        PlayerPrefs.SetInt("CurrentFuelPUpgrades.I" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentFuelUpgrades);
        PlayerPrefs.SetFloat("Engine" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentEngine);
        PlayerPrefs.SetInt("CurrentEnginePUpgrades.I" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentEngineUpgrades);
        PlayerPrefs.SetFloat("Transmission" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentTransmission);
        PlayerPrefs.SetInt("CurrentTransmissionPUpgrades.I" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentTransmissionUpgrades);
        PlayerPrefs.SetFloat("Boost" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentBoost);
        PlayerPrefs.SetInt("CurrentBoostPUpgrades.I" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentBoostUpgrades);
        PlayerPrefs.SetFloat("Tyres" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentTyres);
        PlayerPrefs.SetInt("CurrentTyrePUpgrades.I" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentTyreUpgrades);

        PlayerPrefs.SetInt("CurrentWeaponPUpgrades.I" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentWeaponUpgrades);
        // SentryGunBehaviour.OnEnable reads this same key to load the turret's ammo.
        PlayerPrefs.SetInt("Ammo" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentAmmo);
        PlayerPrefs.SetInt("CurrentAmmoPUpgrades.I" + Gameplay.I.CarIndex, Gameplay.I.CurrentCar.GetComponent<CarProperties>().m_currentAmmoUpgrades);

        PlayerPrefs.SetInt("DaysPassed", PPostGameStats.daysPassed);
    }
}
