using System;
using UnityEngine;

/// <summary>
/// Starts the player at a level (Preloader unless another is named) and plays the typed lines.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		GameHost.Start(args.Length > 0 ? args[0] : "Preloader", args.Length > 1 ? args[1] : null);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				switch (words[0])
				{
					case "wait": GameHost.Wait(Number(words[1])); break;
					case "press": GameHost.Press(Keys(words, words.Length)); break;
					case "hold": GameHost.Hold(Keys(words, words.Length - 1), Number(words[^1])); break;
					case "mouse": GameHost.Mouse(Number(words[1]), Number(words[2])); break;
					case "click": GameHost.Click(words[1], words[2]); break;
					case "screen": Console.Write(GameHost.Screen()); break;
					case "quit": return 0;
					default: Console.WriteLine("unknown line: " + line); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				Console.WriteLine("cannot read: " + line);
			}
		}
		return 0;
	}

	static float Number(string word) { return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture); }

	/// <summary>The key names from the second word up to (not including) the word at end; at least one.</summary>
	static KeyCode[] Keys(string[] words, int end) { return Array.ConvertAll(words[1..Math.Max(2, end)], Key); }

	static KeyCode Key(string word) { return (KeyCode)Enum.Parse(typeof(KeyCode), word, true); }
}
