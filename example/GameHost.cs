using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Marks a clickable child of a panel; its name is the method the click sends to the panel's object.
/// </summary>
public class Button : MonoBehaviour { }

/// <summary>
/// The host calls that the typed lines and the tests share: start at a level, run frames, press and
/// hold keys, move the mouse, click buttons and describe the screen.
/// </summary>
public static class GameHost
{
	/// <summary>The asset bundle address the Bundle level downloads.</summary>
	public static string BundleAddress;

	public static void Start(string level, string bundleAddress = null)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		BundleAddress = bundleAddress;
		Levels.Register();
		int index;
		Engine.LoadLevel(int.TryParse(level, out index) ? (object)index : level);
	}

	/// <summary>Runs the frames of that many seconds, at least one.</summary>
	public static void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds * 60));
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	/// <summary>Keys down together for one frame.</summary>
	public static void Press(params KeyCode[] keys) { Hold(keys, 0); }

	public static void Hold(KeyCode key, float seconds) { Hold(new[] { key }, seconds); }

	/// <summary>Keys down together for that many seconds of frames.</summary>
	public static void Hold(KeyCode[] keys, float seconds)
	{
		foreach (var key in keys) Engine.SetKey(key, true);
		Wait(seconds);
		foreach (var key in keys) Engine.SetKey(key, false);
	}

	/// <summary>Mouse axes for the next frame.</summary>
	public static void Mouse(float x, float y) { Engine.MoveMouse(x, y); }

	/// <summary>A button click: the method is sent to the named object, then one frame runs.</summary>
	public static void Click(string objectName, string method)
	{
		var target = GameObject.Find(objectName);
		if (target == null) Console.WriteLine("no object named " + objectName);
		else target.SendMessage(method);
		Engine.Frame();
	}

	/// <summary>Each visible panel with its active labels, sliders and buttons, then the current car and
	/// the enemies left.</summary>
	public static string Screen()
	{
		var text = new StringBuilder();
		foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType(typeof(UIPanel)))
		{
			if (panel.alpha <= 0) continue;
			text.AppendLine(panel.name + " (alpha " + panel.alpha.ToString("0.00") + ")");
			foreach (var label in panel.GetComponentsInChildren<UILabel>()) text.AppendLine("  " + label.name + ": " + label.text);
			foreach (var slider in panel.GetComponentsInChildren<UISlider>()) text.AppendLine("  " + slider.name + ": " + slider.sliderValue.ToString("0.00"));
			var buttons = panel.GetComponentsInChildren<Button>().Select(b => b.name).ToList();
			if (buttons.Count > 0) text.AppendLine("  buttons (click " + panel.name + " METHOD): " + string.Join(" ", buttons));
		}
		if (Gameplay.I != null && Gameplay.I.CurrentCar != null)
		{
			var car = Gameplay.I.CurrentCar;
			text.AppendLine("car: " + car.name + " at " + car.transform.position
				+ " speed " + car.GetComponent<CarControl>().forwardSpeed.ToString("0.0")
				+ " fuel " + car.GetComponent<Fuel>().fuel.ToString("0.0")
				+ " boost " + car.GetComponent<Boost>().boost.ToString("0.0")
				+ " ammo " + Gameplay.I.CurrentCarContainer.ammocheck.ammo);
			int enemies = GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.GetComponent<EnemyContainer>() == null || e.GetComponent<EnemyContainer>().enabled);
			text.AppendLine("enemies left: " + enemies);
		}
		return text.ToString();
	}
}
