// Stand-in for Unity 4's runtime services: time, input, logging, saved preferences, levels, downloads,
// yield instructions and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> wentDown = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static float mouseX, mouseY, nextMouseX, nextMouseY;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				// These axes jump straight to -1, 0 or 1 with the keys, like Unity's GetAxisRaw.
				// Unity's default keyboard axes ease toward those values over several frames.
				case "Vertical": return Keys(KeyCode.W, KeyCode.UpArrow) - Keys(KeyCode.S, KeyCode.DownArrow);
				case "Horizontal": return Keys(KeyCode.D, KeyCode.RightArrow) - Keys(KeyCode.A, KeyCode.LeftArrow);
				case "Mouse X": return mouseX;
				case "Mouse Y": return mouseY;
			}
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}

		static float Keys(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1 : 0; }

		internal static void BeginFrame()
		{
			down = new HashSet<KeyCode>(wentDown);
			wentDown.Clear();
			mouseX = nextMouseX;
			mouseY = nextMouseY;
			nextMouseX = nextMouseY = 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, written on every change.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values { get { return values ?? (values = Load()); } }

		static Dictionary<string, object> Load()
		{
			var loaded = new Dictionary<string, object>();
			if (!File.Exists(FileName)) return loaded;
			foreach (var line in File.ReadAllLines(FileName))
			{
				var parts = line.Split('\t');
				if (parts.Length != 3) continue;
				if (parts[0] == "i") loaded[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else loaded[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
			}
			return loaded;
		}

		static void Save()
		{
			File.WriteAllLines(FileName, Values.Select(kv => (kv.Value is int ? "i" : "f") + "\t" + kv.Key + "\t"
				+ Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		internal static void Reload() { values = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public static class Application
	{
		/// <summary>A standalone player has no page: the address of the folder it runs in.</summary>
		public static string absoluteURL { get { return new Uri(Environment.CurrentDirectory + "/").AbsoluteUri; } }

		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		/// <summary>A standalone player holds every level, so a registered level is fully streamed.</summary>
		public static float GetStreamProgressForLevel(string levelName) { return Engine.LevelIndex(levelName) >= 0 ? 1 : 0; }

		/// <summary>
		/// Only prints the address to standard output, which the tests read; Unity opens it in the
		/// system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
	}

	public class AssetBundle : Object { }

	/// <summary>Reads file:// and http(s) addresses in the background; a cache keyed by address and version.</summary>
	public class WWW
	{
		/// <summary>
		/// This cache lives only in memory and empties when the process ends. Unity keeps
		/// downloaded bundles on disk between runs.
		/// </summary>
		static readonly Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();
		static readonly HttpClient client = new HttpClient();
		static int downloading;

		readonly string url;
		volatile bool done;
		float _progress;
		string _error;

		WWW(string url) { this.url = url; }

		internal static bool AnyDownloading { get { return Volatile.Read(ref downloading) > 0; } }

		public bool isDone { get { return done; } }
		public float progress { get { return Volatile.Read(ref _progress); } }
		public string error { get { return done ? _error : null; } }
		/// <summary>
		/// Each read gives a new, empty AssetBundle named after the address; the downloaded bytes
		/// never reach it. Unity's gives the loaded bundle.
		/// </summary>
		public AssetBundle assetBundle { get { return done && _error == null ? new AssetBundle { name = url } : null; } }

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			var www = new WWW(url);
			string key = version + " " + url;
			lock (cache)
			{
				if (cache.ContainsKey(key))
				{
					www._progress = 1;
					www.done = true;
					return www;
				}
			}
			Interlocked.Increment(ref downloading);
			Task.Run(() => www.Download(key));
			return www;
		}

		async Task Download(string key)
		{
			try
			{
				var uri = new Uri(url);
				Stream stream;
				long length;
				if (uri.IsFile)
				{
					stream = File.OpenRead(uri.LocalPath);
					length = stream.Length;
				}
				else if (uri.Scheme == "http" || uri.Scheme == "https")
				{
					var response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead);
					if (!response.IsSuccessStatusCode) throw new IOException((int)response.StatusCode + " " + response.ReasonPhrase);
					length = response.Content.Headers.ContentLength ?? -1;
					stream = await response.Content.ReadAsStreamAsync();
				}
				else throw new NotSupportedException("Unsupported URL: " + url);

				var bytes = new MemoryStream();
				using (stream)
				{
					var buffer = new byte[16384];
					int n;
					while ((n = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
					{
						bytes.Write(buffer, 0, n);
						if (length > 0) Volatile.Write(ref _progress, (float)bytes.Length / length);
					}
				}
				lock (cache) cache[key] = bytes.ToArray();
				Volatile.Write(ref _progress, 1);
			}
			catch (Exception e)
			{
				_error = e.Message;
			}
			done = true;
			Interlocked.Decrement(ref downloading);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal bool done, endOfFrame;
		internal int wakeFrame;
		internal float wakeTime;
		internal WWW www;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
