using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The player's side of the engine: typed commands become clicks, touches, key presses and frames.
	/// The tests drive the game through the same runner.
	/// </summary>
	public class Runner
	{
		const float FrameTime = 1f / 60f;
		readonly TextWriter m_Output;
		Vector3 m_Mouse;

		/// <param name="prefsPath">The PlayerPrefs file; null keeps the saves in memory, starting empty.</param>
		public Runner(string prefsPath, TextWriter output)
		{
			m_Output = output;
			Engine.Output = output;
			Engine.PrefsPath = prefsPath;
			if (prefsPath == null) PlayerPrefs.DeleteAll();
			Screen.SetResolution(1920, 1080, true);
			Scenes.Register();
		}

		/// <summary>Starts the game from Scene_Logo, as a new run of the program.</summary>
		public void Boot()
		{
			// A new run starts without the plain singletons (Common, LanguageManager) of the last one.
			foreach (Type type in typeof(InGame_Manager).Assembly.GetTypes())
			{
				if (typeof(UnityEngine.Object).IsAssignableFrom(type)) continue;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				{
					if (field.FieldType == type && !field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
				}
			}
			Engine.Boot("Scene_Logo");
		}

		/// <summary>Runs one command; false once the game has quit or was told to.</summary>
		public bool Execute(string line)
		{
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			switch (w[0])
			{
				case "send": Send(w[1], w[2], w.Length > 3 ? w[3] : null); break;
				case "down": Touch(true, true, false, w); break;
				case "drag": Touch(false, true, false, w); break;
				case "up":
					Engine.SetMouse(false, false, true, m_Mouse);
					Engine.Frame(FrameTime);
					break;
				case "key":
					Engine.PressKey(KeyCode.Escape);
					Engine.Frame(FrameTime);
					break;
				case "background": Engine.SendApplicationPause(true); break;
				case "wait":
					int frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / FrameTime);
					for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame(FrameTime);
					break;
				case "labels":
					foreach (GameObject go in Engine.SceneObjects())
					{
						if (!go.activeInHierarchy) continue;
						foreach (UILabel label in go.GetComponents<UILabel>()) m_Output.WriteLine(go.name + ": " + label.text);
					}
					break;
				case "show": Show(w[1]); break;
				case "data":
					string value = DataManager.Shard.Load_Data(w[1]);
					m_Output.WriteLine(w[1] + " = " + (value ?? "(none)"));
					break;
				case "quit": return false;
				default: m_Output.WriteLine("Unknown command: " + w[0]); break;
			}
			return !Engine.QuitRequested;
		}

		/// <summary>The object of that name, an active one first.</summary>
		static GameObject Find(string name)
		{
			GameObject found = null;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name != name) continue;
				if (go.activeInHierarchy) return go;
				if (found == null) found = go;
			}
			return found;
		}

		/// <summary>What an NGUI button wired to that object's method does, then the frame goes on.</summary>
		void Send(string objectName, string method, string arg)
		{
			GameObject go = Find(objectName);
			if (go == null)
			{
				m_Output.WriteLine("No object " + objectName);
				return;
			}
			bool called = false;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = FindMethod(mb.GetType(), method, arg == null ? 0 : 1);
				if (m == null) continue;
				called = true;
				object[] args = arg == null ? null : new object[] { Convert(arg, m.GetParameters()[0].ParameterType) };
				try { m.Invoke(mb, args); }
				catch (TargetInvocationException e) { m_Output.WriteLine("Exception: " + e.InnerException); }
			}
			if (!called) m_Output.WriteLine("No " + method + " on " + objectName);
			Engine.Frame(FrameTime);
		}

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount) return m;
				}
			}
			return null;
		}

		static object Convert(string arg, Type type)
		{
			if (type.IsEnum) return Enum.Parse(type, arg);
			return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
		}

		/// <summary>The finger, in world units of the main camera.</summary>
		void Touch(bool down, bool held, bool up, string[] w)
		{
			Vector3 world = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0f);
			m_Mouse = Camera.main.WorldToScreenPoint(world);
			Engine.SetMouse(down, held, up, m_Mouse);
			Engine.Frame(FrameTime);
		}

		void Show(string name)
		{
			GameObject go = Find(name);
			if (go == null)
			{
				m_Output.WriteLine("No object " + name);
				return;
			}
			string text = name + " active=" + go.activeInHierarchy + " pos=" + go.transform.position;
			UIWidget widget = go.GetComponent<UIWidget>();
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (widget != null) text += " color=" + widget.color;
			else if (sprite != null) text += " color=" + sprite.color;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null) text += " text=" + label.text;
			m_Output.WriteLine(text);
		}
	}
}
