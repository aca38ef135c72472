// Stand-in for the Unity engine's platform services: Time, Input, Screen, Application, Debug, PlayerPrefs,
// SceneManager and Resources. The host sets the input and the screen for each frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get { return (float)Engine.s_Time; } }
		public static float unscaledTime { get { return (float)Engine.s_UnscaledTime; } }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static bool s_Down;
		internal static bool s_Held;
		internal static bool s_Up;
		internal static KeyCode s_Key;
		internal static Vector3 s_MousePosition;

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		/// <summary>
		/// Only button 0 is reported here; any other button always reads false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && s_Key == key; }

		internal static void Clear()
		{
			s_Down = s_Up = false;
			s_Key = KeyCode.None;
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;

		public static void SetResolution(int w, int h, bool fullscreen)
		{
			width = w;
			height = h;
		}
	}

	public enum RuntimePlatform { WindowsEditor, OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

	public enum SystemLanguage { Chinese, English, French, German, Japanese, Korean, Spanish, Unknown }

	public static class Application
	{
		/// <summary>The device the game runs on; the host may set it.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;

		/// <summary>
		/// Prints and raises a flag for the host instead of closing the application as Unity does.
		/// </summary>
		public static void Quit()
		{
			Engine.Output.WriteLine("[Application] Quit");
			Engine.QuitRequested = true;
		}

		/// <summary>
		/// Prints the link and opens nothing, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Engine.Output.WriteLine("[Application] OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output.WriteLine(message); }
		public static void LogError(object message) { Engine.Output.WriteLine("Error: " + message); }
	}

	/// <summary>Entries kept in memory and, where the host names a file, in that file.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> s_Entries = new Dictionary<string, string>();

		public static string GetString(string key)
		{
			string value;
			return s_Entries.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			s_Entries[key] = value;
			// The file is rewritten on every change, whereas Unity writes PlayerPrefs to disk on
			// Save or on quit.
			Save();
		}

		public static void DeleteAll()
		{
			s_Entries.Clear();
			Save();
		}

		/// <summary>Every stored entry, as kept.</summary>
		public static Dictionary<string, string> Entries() { return new Dictionary<string, string>(s_Entries); }

		internal static void Load()
		{
			if (Engine.PrefsPath == null) return;
			s_Entries.Clear();
			if (!File.Exists(Engine.PrefsPath)) return;
			foreach (string line in File.ReadAllLines(Engine.PrefsPath))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) s_Entries[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
			}
		}

		static void Save()
		{
			if (Engine.PrefsPath == null) return;
			var sb = new StringBuilder();
			foreach (var pair in s_Entries) sb.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
			File.WriteAllText(Engine.PrefsPath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}
	}

	public static class Resources
	{
		/// <summary>The prefab that the host registered under this path, or null.</summary>
		public static Object Load(string path)
		{
			Object asset = Engine.LoadResource(path);
			// Logs an error when nothing is found, where Unity returns null without logging.
			if (asset == null) Debug.LogError("Resources.Load: nothing at " + path);
			return asset;
		}

		/// <summary>
		/// Frees nothing and returns no operation, unlike Unity.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
