// Stand-in for GameAnalytics: there is no analytics server here, so a design event is printed.
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName)
			{
				Debug.Log("GA design event: " + eventName);
			}
		}
	}
}
