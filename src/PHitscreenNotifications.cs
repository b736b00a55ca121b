using System.Collections;
using UnityEngine;

/// <summary>
/// Hit notification. EnemyContainer fades the panel in on a hit; it fades back out once the
/// notification has been seen.
/// </summary>
public class PHitscreenNotifications : GuiALRORIO<PHitscreenNotifications>
{
	private const float SHOW_TIME = 1f;

	public void ShowHitNotification()
	{
		StartCoroutine(CR_HideNotification());
	}

	private IEnumerator CR_HideNotification()
	{
		yield return new WaitForSeconds(SHOW_TIME);
		PT.FadePanelOut(0.7f);
	}
}
