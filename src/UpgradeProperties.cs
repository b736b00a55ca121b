/*
 * Holds a cost and an upgrade limit for each upgradeable car part as public integers set on the
 * component. The weapon has a cost but no limit field.
 */
using UnityEngine;

public class UpgradeProperties : MonoBehaviour {

	public int costOfEngine;
	public int maxEngineUpgrades;

	public int costOfFuel;
	public int maxFuelUpgrades;

	public int costOfBoost;
	public int maxBoostUpgrades;

	public int costOfWeapon;

	public int costOfAmmo;
	public int maxAmmoUpgrades;

	public int costOfTyres;
	public int maxTyreUpgrades;

	public int costOfTransmission;
	public int maxTransmissionUpgrades;

	bool isAttached = false;

	void Awake(){
	}
}
