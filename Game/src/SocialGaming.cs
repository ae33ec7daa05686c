/*
 * Wraps Unity's Social API in static calls that authenticate the local user, load achievements and
 * scores, and report achievement progress and scores. Each call hands the API a callback that
 * receives the outcome later, so these methods return before any result exists. Every callback
 * only writes to the log, so nothing is kept for the caller.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

[System.Serializable]
[AddComponentMenu("ZenreRen Engine/SocialPlatform")]
public class SocialGaming : MonoBehaviour
{
	
	public ILeaderboard leaderboard;
	public bool result;
	
	public static void Init()
	{
	    Social.localUser.Authenticate(ProcessAuthentication);
	}
	
	public static void ProcessAuthentication (bool success) {
	    if (success)
	    {
	        Debug.Log ("Authenticated, checking achievements");
		    // Joins the user's name, id and underage flag into one log entry, one per line.
		    string output = "Username: "+Social.localUser.userName+
		    "\nUser ID: "+Social.localUser.id+
		    "\nIsUnderage: "+Social.localUser.underage;
		    Debug.Log(output);
	    }
	    else
	        Debug.Log ("Failed to authenticate");
	}
	
	public static void LoadAchievements()
	{
	    Social.LoadAchievements (ProcessLoadedAchievements);
	}

	public static void ProcessLoadedAchievements (IAchievement[] achievements)
	{
	    // An empty array is logged as an error; any other length is only counted.
	    if (achievements.Length == 0)
	        Debug.Log ("Error: no achievements found");
	    else
	        Debug.Log ("Got " + achievements.Length + " achievements");
	}
	
	public static void LoadScores(string leaderboardID)
	{
	    Social.LoadScores(leaderboardID, ProcessLoadedScores);
	}

	public static void ProcessLoadedScores (IScore[] scores)
	{
	    if (scores.Length == 0)
	        Debug.Log ("Error: no scores found");
	    else
	        Debug.Log ("Got " + scores.Length + " scores");
	}
	
	public static void ReportAchievement ( string achievementID ) {
	    // Progress of 100.0 marks the achievement complete; the callback's result parameter is its
	    // own, not the result field.
	    Social.ReportProgress (achievementID, 100.0, delegate(bool result) {
	        if (result) 
	            Debug.Log ("Successfully reported achievement progress");
	        else
	            Debug.Log ("Failed to report achievement");
	    });
	}
	
	public static void ReportScore ( string leaderboardID, int score)
	{
	    Social.ReportScore (score, leaderboardID, delegate(bool result) {
	        if (result)
	            Debug.Log ("Successfully reported score");
	        else
	            Debug.Log ("Failed to report score");
	    });
	}
}
