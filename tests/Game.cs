using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// One run of the game through the example's runner, with the saves in memory; it starts at the title.
	/// </summary>
	public class Game
	{
		readonly StringWriter m_Output = new StringWriter();
		public readonly Runner Runner;

		public Game()
		{
			Runner = new Runner(null, m_Output);
			Application.platform = RuntimePlatform.Android;
			UnityEngine.Purchasing.UnityPurchasing.AnswerPaid = false;
			Runner.Boot();
			Run("wait 2.5");
		}

		/// <summary>Runs the commands; returns what they printed.</summary>
		public string Run(params string[] commands)
		{
			int start = m_Output.GetStringBuilder().Length;
			foreach (string command in commands) Runner.Execute(command);
			return m_Output.ToString().Substring(start);
		}

		/// <summary>A purchase that the billing stand-in answers paid, at this test's own call.</summary>
		public string Buy(string shop, string method)
		{
			UnityEngine.Purchasing.UnityPurchasing.AnswerPaid = true;
			string output = Run("send " + shop + " " + method, "wait 0.5");
			UnityEngine.Purchasing.UnityPurchasing.AnswerPaid = false;
			return output + Run("key escape", "wait 0.5");
		}

		public string Data(string key) { return DataManager.Shard.Load_Data(key); }

		public void Save(string key, string value) { DataManager.Shard.Save_Data(key, value); }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name == name) return go;
			}
			return null;
		}

		/// <summary>Whether an active object of that name is in the scene.</summary>
		public static bool Active(string name) { return GameObject.Find(name) != null; }

		public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

		public static string Text(string name) { return Get<UILabel>(name).text; }

		/// <summary>Straight into a mission, as the result's buttons go, and on until its intro pan has ended.</summary>
		public string Mission(int stage, int mission)
		{
			COMMON.Common.Shared.m_StageIndex = stage;
			COMMON.Common.Shared.m_MissionIndex = mission;
			return Run("send UI_SceneChange Set_SceneChange eInGame", "wait 5");
		}

		/// <summary>From the title through stage and mission select into a mission.</summary>
		public string Enter(int stage, int mission)
		{
			return Run("send MainMenu_Manager Play", "wait 1", "send Stage_" + stage + " Play", "wait 1",
				"send Mission_" + mission + " Play", "wait 1");
		}
	}
}
