using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh: the save wiped, the game's statics as at program start, and
/// the level loaded through the example's host.
/// </summary>
public abstract class Play
{
	static readonly Tuple<FieldInfo, object>[] statics = typeof(Gameplay).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => Tuple.Create(f, f.GetValue(null))).ToArray();

	protected Play(string level = "Gameplay", string address = null)
	{
		PlayerPrefs.DeleteAll();
		Restart(level, address);
	}

	/// <summary>A new run of the program on the same save.</summary>
	protected static void Restart(string level = "Gameplay", string address = null)
	{
		foreach (var s in statics) s.Item1.SetValue(null, s.Item2);
		GameHost.Start(level, address);
	}

	protected static void Wait(float seconds) { GameHost.Wait(seconds); }
	protected static void Click(string target, string method) { GameHost.Click(target, method); }
	protected static void Garage(params string[] methods) { foreach (var m in methods) Click("Garage", m); }
	protected static string Screen { get { return GameHost.Screen(); } }
	protected static GameObject Car { get { return Gameplay.I.CurrentCar; } }
	protected static CarProperties Props { get { return Gameplay.I.CurrentCarProperties; } }
	protected static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
	protected static bool Shown(string panel) { return Find<UIPanel>(panel).alpha > 0; }

	/// <summary>Waits for the garage to fade in, then starts the round.</summary>
	protected static void StartRound()
	{
		Wait(1);
		Click("Garage", "StartGame");
	}

	protected static string Output(Action act)
	{
		TextWriter output = Console.Out, error = Console.Error;
		var captured = new StringWriter();
		Console.SetOut(captured);
		Console.SetError(captured);
		try { act(); }
		finally
		{
			Console.SetOut(output);
			Console.SetError(error);
		}
		return captured.ToString();
	}
}
