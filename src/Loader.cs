/*
 * Shows the streaming progress of the Gameplay level as a rounded percentage and a slider, and
 * loads level index 1 once it reaches 100.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
	public UILabel label;
	public UISlider progressBar;
	private float percentage;

	private void Update()
	{
		this.percentage = Application.GetStreamProgressForLevel("Gameplay") * 100f;
		this.label.text = Mathf.RoundToInt(this.percentage) + "%";
		this.progressBar.sliderValue = Application.GetStreamProgressForLevel("Gameplay");
		// Streaming progress is 1 once the level is fully available, which makes this exactly 100.
		if (this.percentage == 100f)
		{
			this.progressBar.gameObject.SetActive(false);
			this.label.text = "Go Kill Some Zombies!!";
			Application.LoadLevel(1);
		}
	}

	private void ShowLink()
	{
		Application.OpenURL("http://www.game-portal.example/?utm_source=ZC_PRELOADER&utm_medium=ZC_GAME&utm_campaign=ZC_GAME");
	}
}
