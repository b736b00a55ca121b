using UnityEngine;

/// <summary>
/// Remembers which panels a menu covered, so closing it can bring them back.
/// </summary>
public class MenuManager : ALRORIOSingleton<MenuManager>
{
	private PanelTween[] panelsToGoBackTo;

	public void PanelsToGoBackToLater(PanelTween[] panels)
	{
		panelsToGoBackTo = panels;
	}

	public void GoBack()
	{
		PanelTween.FadeInAShitTonne(panelsToGoBackTo);
	}
}
