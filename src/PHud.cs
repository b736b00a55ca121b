using UnityEngine;

/// <summary>
/// The round's HUD: shows the fuel, boost and ammo that CarContainer publishes every frame.
/// </summary>
public class PHud : GuiALRORIO<PHud>
{
	public UILabel fuelLbl;
	public UILabel boostLbl;
	public UILabel ammoLbl;

	void Update()
	{
		fuelLbl.text = CarContainer.globalFuel.ToString("0");
		boostLbl.text = CarContainer.globalBoost.ToString("0");
		ammoLbl.text = CarContainer.globalAmmo.ToString("0");
	}
}
