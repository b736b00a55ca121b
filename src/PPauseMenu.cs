/*
 * Button handlers for the pause panel. Each one acts through I.PT: ResumeGame sets Gameplay to
 * Playing and fades in PHud's PT, while ShowOptions passes I.PT to
 * MenuManager.PanelsToGoBackToLater before fading in POptions' PT.
 */
using UnityEngine;

public class PPauseMenu : GuiALRORIO<PPauseMenu>
{
	
// ------------
// Buttons
// ------------
	private void ShowOptions()
	{
		I.PT.FadePanelOut();
		MenuManager.I.PanelsToGoBackToLater( new PanelTween[]{ I.PT } );
		POptions.I.PT.FadePanelIn();
	}
	 
	private void ResumeGame()
	{
		Gameplay.I.SetState(Gameplay.PLAY_STATE.Playing);
		I.PT.FadePanelOut();
		PHud.I.PT.FadePanelIn();
	}//ResumeGame
	
	private void ShowLink()
	{
		UnityEngine.Application.OpenURL("http://www.games-portal.example/unity-3d-games/?utm_source=ZC_MAINMENU&utm_medium=ZC_GAME&utm_campaign=ZC_GAME");
	}//ShowLink
	
}//PPauseMenu
