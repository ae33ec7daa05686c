// Stand-in for the engine's social API with its local platform: one local user, scores and
// achievement progress kept in memory while the program runs. Nothing reaches a server.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string userName { get; }
		string id { get; }
		bool underage { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore { }

	public interface IAchievement { }

	public interface ILeaderboard { }
}

namespace UnityEngine
{
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public string userName { get { return "Local User"; } }
			public string id { get { return "0"; } }
			public bool underage { get { return false; } }
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		sealed class Score : IScore
		{
			public string leaderboardID;
			public long value;
		}

		sealed class Achievement : IAchievement
		{
			public string id;
			public double percentCompleted;
		}

		static LocalUser user = new LocalUser();
		static readonly List<Score> scores = new List<Score>();
		static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

		public static ILocalUser localUser { get { return user; } }

		// The platform takes reports from an authenticated user only.
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated) scores.Add(new Score { leaderboardID = board, value = score });
			callback(user.authenticated);
		}

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			callback(scores.FindAll(s => s.leaderboardID == leaderboardID).ToArray());
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated) achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress };
			callback(user.authenticated);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(new List<IAchievement>(achievements.Values).ToArray());
		}

		// Signs the local user out and forgets what was reported.
		public static void Reset()
		{
			user = new LocalUser();
			scores.Clear();
			achievements.Clear();
		}
	}
}
