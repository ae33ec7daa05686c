// Stand-in for the Gree social service (sign-in and leaderboards): not rebuilt. Login signs in one
// local user at once; the scores reported while signed in are kept in memory until sign-out, the
// best per leaderboard; the dashboard prints the leaderboard asked for with the score it holds.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gree
{
	public class User
	{
		public string id;
	}

	public static class Authorizer
	{
		static User user;

		public static void Login(Action<User> callback)
		{
			user = new User { id = "local-user" };
			callback(user);
		}

		public static bool IsAuthorized() { return user != null; }

		public static void Logout()
		{
			user = null;
			Score.best.Clear();
		}
	}

	public class Score
	{
		internal static readonly Dictionary<string, long> best = new Dictionary<string, long>();

		readonly string leaderboardId;
		readonly long points;

		public Score(string leaderboardId, long points)
		{
			this.leaderboardId = leaderboardId;
			this.points = points;
		}

		public void ReportScore(Action<bool> callback)
		{
			bool accepted = Authorizer.IsAuthorized();
			long old;
			if (accepted && (!best.TryGetValue(leaderboardId, out old) || points > old)) best[leaderboardId] = points;
			callback(accepted);
		}
	}

	public static class Dashboard
	{
		public static void Launch(Hashtable args)
		{
			string board = Convert.ToString(args["leaderboard_id"]);
			long points;
			string held = Score.best.TryGetValue(board, out points) ? points.ToString() : "no scores";
			Debug.Log("Gree dashboard: leaderboard " + board + ": " + held);
		}
	}
}
