using UnityEngine;

/// <summary>
/// Options panel, opened from the pause menu.
/// </summary>
public class POptions : GuiALRORIO<POptions>
{
	
// ------------
// Buttons
// ------------
	private void GoBack()
	{
		I.PT.FadePanelOut();
		// Brings back the panels the options covered (the pause menu).
		MenuManager.I.GoBack();
	}//GoBack
	
}//POptions
