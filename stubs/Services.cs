// Stand-in for analytics, the social platform and the Play Games plugin: nothing is sent; calls print and sign-in always succeeds.
using System;
using UnityEngine;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void Transaction(string productId, decimal amount, string currency)
		{
			Debug.Log("[Analytics] Transaction " + productId + " " + amount + " " + currency);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		void Authenticate(Action<bool, string> callback);
		bool authenticated { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		// A user that signs in at once, every time.
		class LocalUser : SocialPlatforms.ILocalUser
		{
			bool m_Authenticated;

			public bool authenticated { get { return m_Authenticated; } }

			public void Authenticate(Action<bool> callback)
			{
				m_Authenticated = true;
				Debug.Log("[Social] Authenticate: signed in");
				if (callback != null) callback(true);
			}

			public void Authenticate(Action<bool, string> callback)
			{
				m_Authenticated = true;
				Debug.Log("[Social] Authenticate: signed in");
				if (callback != null) callback(true, "");
			}
		}

		static SocialPlatforms.ILocalUser s_LocalUser = new LocalUser();

		public static SocialPlatforms.ILocalUser localUser { get { return s_LocalUser; } }

		public static void ShowLeaderboardUI()
		{
			Debug.Log("[Social] ShowLeaderboardUI");
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("[Social] ShowAchievementsUI");
		}

		/// <summary>
		/// Calls back true before returning, with no round trip to a platform; the board id is only
		/// printed.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("[Social] ReportScore " + score + " " + board);
			if (callback != null) callback(true);
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform s_Instance = new PlayGamesPlatform();

		public static PlayGamesPlatform Instance { get { return s_Instance; } }

		/// <summary>
		/// Only prints; Social keeps this stub's own local user rather than switching to a Play
		/// Games one.
		/// </summary>
		public static void Activate()
		{
			Debug.Log("[PlayGames] Activate");
		}

		public void ReportProgress(string id, double progress, Action<bool> callback)
		{
			Debug.Log("[PlayGames] ReportProgress " + id + " " + progress);
			if (callback != null) callback(true);
		}
	}
}
