// Stand-in for the Unity engine's own part: the object registry, the messages in the engine's order, coroutines,
// invokes, the frame loop, scene loads and prefab assets. The host (example/) registers the scenes and prefabs that
// the editor would hold and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where Debug.Log and the engine's notes are printed.</summary>
		public static TextWriter Output = Console.Out;
		/// <summary>The PlayerPrefs file; null keeps the entries in memory only.</summary>
		public static string PrefsPath;
		public static bool QuitRequested { get; internal set; }
		public static int FrameCount { get; private set; }
		/// <summary>Exceptions thrown by the game's code, which the engine logs and survives.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> s_PrefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static readonly List<Object> s_PendingDestroy = new List<Object>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Timed> s_Timed = new List<Timed>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static int s_AssetDepth;
		static int s_BuildDepth;
		static string s_PendingScene;
		static float s_PhysicsTime;
		internal static double s_Time;
		internal static double s_UnscaledTime;
		internal static float s_DeltaTime;

		const float FixedStep = 0.02f;

		class Timed
		{
			public MonoBehaviour m_Owner;
			public string m_Method;
			public Action m_Action;
			public double m_At;
			public bool m_Scaled;
			public int m_Frame;
		}

		#region Host
		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		public static void RegisterPrefab(string path, Func<GameObject> build) { s_PrefabBuilders[path] = build; }

		/// <summary>Builds a prefab asset: in no scene, never awake, not found by Find.</summary>
		public static GameObject MakeAsset(Func<GameObject> build)
		{
			s_AssetDepth++;
			try { return build(); }
			finally { s_AssetDepth--; }
		}

		/// <summary>Starts the world anew, as a new run of the program, and loads the first scene.</summary>
		public static void Boot(string firstScene)
		{
			foreach (GameObject go in s_Objects) MarkDestroyed(go);
			s_Objects.Clear();
			s_Prefabs.Clear();
			s_PendingDestroy.Clear();
			s_Coroutines.Clear();
			s_Timed.Clear();
			Exceptions.Clear();
			s_PendingScene = null;
			s_Time = s_UnscaledTime = 0;
			s_DeltaTime = 0;
			s_PhysicsTime = 0;
			FrameCount = 0;
			QuitRequested = false;
			Time.timeScale = 1f;
			Input.Clear();
			Physics2D.Reset();
			PlayerPrefs.Load();
			LoadSceneNow(firstScene);
		}

		/// <summary>One frame: Start, Update, coroutines and invokes, physics, destroys, then a scene load.</summary>
		public static void Frame(float dt)
		{
			FrameCount++;
			s_UnscaledTime += dt;
			s_DeltaTime = dt * Time.timeScale;
			s_Time += s_DeltaTime;

			foreach (MonoBehaviour mb in ActiveBehaviours())
			{
				if (mb.m_Awoken && !mb.m_Started && mb.enabled && IsActive(mb))
				{
					mb.m_Started = true;
					Message(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in ActiveBehaviours())
			{
				if (mb.m_Started && mb.enabled && IsActive(mb)) Message(mb, "Update");
			}

			RunTimed();
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				bool due = co.m_ResumeFrame > 0 ? FrameCount >= co.m_ResumeFrame : s_Time + 1e-6 >= co.m_ResumeAt;
				if (due) Step(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);

			// Physics steps after Update, invokes and coroutines here, whereas Unity runs its
			// fixed steps before Update.
			s_PhysicsTime += s_DeltaTime;
			// This loop runs as many steps as the frame time needs, with no cap, whereas Unity
			// limits how much a frame catches up through Time.maximumDeltaTime.
			while (s_PhysicsTime >= FixedStep - 1e-6f)
			{
				s_PhysicsTime -= FixedStep;
				Physics2D.Step(FixedStep);
			}

			DestroyPending();

			if (s_PendingScene != null)
			{
				string name = s_PendingScene;
				s_PendingScene = null;
				foreach (GameObject go in s_Objects.ToArray())
				{
					if (!go.m_Destroyed && go.transform.parent == null && !go.m_Persistent) DestroyTree(go);
				}
				LoadSceneNow(name);
			}
			Input.Clear();
		}

		public static void SetMouse(bool down, bool held, bool up, Vector3 screenPosition)
		{
			Input.s_Down = down;
			Input.s_Held = held;
			Input.s_Up = up;
			Input.s_MousePosition = screenPosition;
		}

		public static void PressKey(KeyCode key) { Input.s_Key = key; }

		/// <summary>Sends OnApplicationPause to every active behaviour, as when the app goes to the background.</summary>
		public static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in ActiveBehaviours())
			{
				if (!mb.m_Awoken || !IsActive(mb)) continue;
				MethodInfo m = FindMethod(mb.GetType(), "OnApplicationPause", 1);
				if (m != null) Call(mb, m, new object[] { paused });
			}
		}

		/// <summary>Every object of the scenes, inactive ones too.</summary>
		public static GameObject[] SceneObjects() { return LiveObjects(); }

		/// <summary>Runs the action on a later frame.</summary>
		public static void Later(Action action) { s_Timed.Add(new Timed { m_Action = action, m_Frame = FrameCount + 1 }); }

		/// <summary>Runs the action once that much unscaled frame time has passed.</summary>
		public static void After(float unscaledSeconds, Action action)
		{
			s_Timed.Add(new Timed { m_Action = action, m_At = s_UnscaledTime + unscaledSeconds });
		}
		#endregion

		#region Objects
		internal static void Register(GameObject go)
		{
			if (s_AssetDepth > 0) go.m_IsAsset = true;
			else s_Objects.Add(go);
		}

		internal static GameObject[] LiveObjects()
		{
			return s_Objects.FindAll(o => !o.m_Destroyed).ToArray();
		}

		static List<MonoBehaviour> ActiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) list.Add(mb);
				}
			}
			return list;
		}

		static bool IsActive(MonoBehaviour mb) { return !mb.m_Destroyed && mb.gameObject.activeInHierarchy; }

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
			}
		}

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.gameObject.m_IsAsset || s_BuildDepth > 0) return;
			if (c.gameObject.activeInHierarchy) Wake(mb);
		}

		/// <summary>Awake and OnEnable for the active behaviours of a hierarchy that has come to life.</summary>
		internal static void Awaken(GameObject go)
		{
			if (go.m_IsAsset || s_BuildDepth > 0) return;
			foreach (GameObject g in new List<GameObject>(Tree(go)))
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) Wake(mb);
				}
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!IsActive(mb)) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Message(mb, "Awake");
			}
			if (mb.enabled && !mb.m_OnEnableCalled && IsActive(mb)) Enable(mb);
		}

		internal static void Enable(MonoBehaviour mb)
		{
			mb.m_OnEnableCalled = true;
			Message(mb, "OnEnable");
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_OnEnableCalled) return;
			mb.m_OnEnableCalled = false;
			Message(mb, "OnDisable");
		}

		/// <summary>OnDisable for a hierarchy that went inactive; its coroutines stop.</summary>
		internal static void Deactivated(GameObject go)
		{
			foreach (GameObject g in new List<GameObject>(Tree(go)))
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					Disable(mb);
					StopCoroutines(mb, null);
				}
			}
		}

		internal static void ScheduleDestroy(Object obj)
		{
			if (!s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
		}

		static void DestroyPending()
		{
			while (s_PendingDestroy.Count > 0)
			{
				Object[] list = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object obj in list)
				{
					GameObject go = obj as GameObject;
					if (go != null) DestroyTree(go);
					else if (obj is Component && !obj.m_Destroyed) DestroyComponent((Component)obj);
				}
			}
		}

		static void DestroyTree(GameObject go)
		{
			if (go.m_Destroyed) return;
			var tree = new List<GameObject>(Tree(go));
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) Disable(mb);
				}
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_Awoken && !mb.m_Destroyed) Message(mb, "OnDestroy");
				}
			}
			go.transform.Attach(null);
			foreach (GameObject g in tree) MarkDestroyed(g);
			s_Objects.RemoveAll(o => o.m_Destroyed);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Disable(mb);
				if (mb.m_Awoken) Message(mb, "OnDestroy");
				StopCoroutines(mb, null);
			}
			c.gameObject.m_Components.Remove(c);
			c.m_Destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) StopCoroutines(mb, null);
			}
		}
		#endregion

		#region Scenes and assets
		internal static void RequestScene(string name) { s_PendingScene = name; }

		static void LoadSceneNow(string name)
		{
			Action build;
			if (!s_Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' is not registered");
				return;
			}
			Output.WriteLine("[Scene] " + name);
			int first = s_Objects.Count;
			s_BuildDepth++;
			try { build(); }
			finally { s_BuildDepth--; }
			foreach (GameObject go in s_Objects.GetRange(first, s_Objects.Count - first))
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) Wake(mb);
				}
			}
		}

		internal static Object LoadResource(string path)
		{
			GameObject prefab;
			if (s_Prefabs.TryGetValue(path, out prefab)) return prefab;
			Func<GameObject> build;
			if (!s_PrefabBuilders.TryGetValue(path, out build)) return null;
			prefab = MakeAsset(build);
			s_Prefabs[path] = prefab;
			return prefab;
		}
		#endregion

		#region Messages, coroutines and invokes
		/// <summary>The most derived declaration of a message, at any access level.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount)
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			s_Methods[key] = found;
			return found;
		}

		/// <summary>Calls the method on every behaviour of the object that has it; silent where none has.</summary>
		internal static void Broadcast(GameObject go, string name, object arg)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), name, 1);
				if (m != null) Call(mb, m, new object[] { arg });
			}
		}

		static void Message(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m != null) Call(mb, m, null);
		}

		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return null;
		}

		static void LogException(Exception e)
		{
			Exceptions.Add(e);
			Output.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!IsActive(owner))
			{
				Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
				return null;
			}
			var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name };
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (!IsActive(co.m_Owner))
			{
				co.m_Done = true;
				return;
			}
			try
			{
				if (!co.m_Routine.MoveNext())
				{
					co.m_Done = true;
					return;
				}
			}
			catch (Exception e)
			{
				co.m_Done = true;
				LogException(e);
				return;
			}
			WaitForSeconds wait = co.m_Routine.Current as WaitForSeconds;
			if (wait != null)
			{
				co.m_ResumeFrame = 0;
				co.m_ResumeAt = s_Time + wait.m_Seconds;
			}
			else
			{
				// Any other yielded value, including a nested coroutine or WaitForEndOfFrame,
				// resumes on the next frame here, whereas Unity waits for the nested coroutine to
				// finish or for the end of the current frame.
				co.m_ResumeFrame = FrameCount + 1;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in s_Coroutines)
			{
				if (co.m_Owner == (object)owner && (name == null || co.m_Name == name)) co.m_Done = true;
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			s_Timed.Add(new Timed { m_Owner = owner, m_Method = method, m_At = s_Time + delay, m_Scaled = true });
		}

		internal static void CancelInvoke(MonoBehaviour owner)
		{
			s_Timed.RemoveAll(t => t.m_Owner == (object)owner);
		}

		static void RunTimed()
		{
			foreach (Timed t in s_Timed.ToArray())
			{
				bool due;
				if (t.m_Scaled) due = s_Time + 1e-6 >= t.m_At;
				else if (t.m_Frame > 0) due = FrameCount >= t.m_Frame;
				else due = s_UnscaledTime + 1e-6 >= t.m_At;
				if (!due || !s_Timed.Contains(t)) continue;
				s_Timed.Remove(t);
				if (t.m_Action != null)
				{
					try { t.m_Action(); }
					catch (Exception e) { LogException(e); }
				}
				else if (!t.m_Owner.m_Destroyed)
				{
					MethodInfo m = FindMethod(t.m_Owner.GetType(), t.m_Method, 0);
					// An invoke whose method is not found is skipped without a message here,
					// whereas Unity logs an error when it can't call an invoked method.
					if (m != null) Call(t.m_Owner, m, null);
				}
			}
		}
		#endregion
	}
}
