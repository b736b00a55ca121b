using UnityEngine;

/// <summary>
/// Seconds of play, advanced by scaled time each frame, so it stands still while the game is paused.
/// </summary>
public class PerT : ALRORIOSingleton<PerT>
{
	public float TimeSec { get; private set; }

	void Update()
	{
		TimeSec += Time.deltaTime;
	}
}
