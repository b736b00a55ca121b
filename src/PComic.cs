using UnityEngine;

/// <summary>
/// Comic strip panel. finishCode shows it with the last strip at the finish line; as an IResetable it
/// is hidden again when the stats are reset for a retry or a new round.
/// </summary>
public class PComic : GuiALRORIO<PComic>, IResetable
{
	public GameObject lastStrip;

	public void finishGameStrip()
	{
		lastStrip.SetActive(true);
	}

	public void Reset()
	{
		PT.FadePanelOut(0.7f);
	}
}
