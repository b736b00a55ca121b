/*
 * When the player enters this trigger, ends the round, marks the game finished, and swaps the
 * stats panel for the comic strip.
 */
using UnityEngine;

public class finishCode : MonoBehaviour {
	/// <summary>
	/// Static, so once set it stays true for every instance for the rest of the session.
	/// </summary>
	public static bool finishedGame = false; 
	void OnTriggerEnter(Collider collision){
		if (collision.tag=="Player")
		{
			Gameplay.I.EndRound ();
			finishedGame=true;
			PPostGameStats.I.PT.FadePanelOut(0.7f);
			PComic.I.PT.FadePanelIn(0.7f);
			PComic.I.finishGameStrip();
		}
	}
}
