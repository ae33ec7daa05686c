/*
 * Holds game-wide settings as static fields, from purchase identifiers and leaderboard names to
 * scores, level counts, tutorial step names, switch sprite IDs and purchase messages, together
 * with scene helpers. Every member except the empty Main is static. Init caches the object named
 * Player in player, CleanScene clears the scene, and LoadLevel adds the scene named LoadScene.
 */
using System;
using UnityEngine;

[Serializable]
public class GameUtils : MonoBehaviour
{
	/// <summary>
	/// Null until Init runs, and still null afterwards if no active object is named Player.
	/// </summary>
	public static GameObject player;
	
	//IAP-----------------
	public static string ANDROID_KEY = "YOUR_ANDROID_LICENSE_KEY";
	public static string PRODUCT_IDENTIFIERS = ("jungleflicks_pack");
	public static string[] PRODUCT_IDENTIFIERS_PRIME31 = new string[] {
		"jungleflicks_pack"
																	};
	public static string BUNGEE_WEBSITE = "http://www.game-site.example";
	//--------------------
	
	//LEADERBOARDS--------
	public static string LEADERBOARD_GENERAL = "Leaderboard_General";
	public static string LEADERBOARD_ZONE = "Leaderboard_Zone_";
	public static string LEADERBOARD_WORLD = "Leaderboard_World_";
	//--------------------
	
	//GAME PROPERTIES-----
	public static float MAX_RAY_DIST = 500f;
	public static int MAX_STARS = 3;
	public static int MAX_CAPTIVES = 4;
	/// <summary>
	/// Equals NUM_LEVELS × MAX_STARS (21 × 3 = 63), as MAX_WORLD_CAPTIVES equals 21 × 4 = 84, but
	/// both are plain literals, so changing the level or per-level counts means updating them by
	/// hand.
	/// </summary>
	public static int MAX_WORLD_STARS = 63;
	public static int MAX_WORLD_CAPTIVES = 84;
	/// <summary>
	/// Zone totals are NUM_WORLDS times the world totals: 3 × 63 = 189 stars and 3 × 84 = 252
	/// captives, again kept in step only by hand.
	/// </summary>
	public static int MAX_ZONE_STARS = 189;
	public static int MAX_ZONE_CAPTIVES = 252;
	
	//Breakable Blocks Properties
	public static int ICEBLOCK_SCORE = 200;
	public static int WOODBLOCK_SCORE = 200;
	public static float ICEBLOCK_FRAGILITY = 30;
	public static float WOODBLOCK_FRAGILITY = 60;
	
	public static float EXPLODE_DELAY = 1;
	
	public static float STATIC_BUNGEE_MAX_TIME = 2;
	
	public static float AFTERMATH_DELAY = 6;
	
	public static int COIN_SCORE = 500;
	public static int CAPTIVE_RESCUED_SCORE = 1000;
	public static int BUNGEE_LEFT_SCORE = 250;
	public static int TARGET_SCORE_DIFF_COLOR = 2000;
	public static int TARGET_SCORE_SAME_COLOR = 4000;
	
	public static int NUM_LEVELS = 21;
	public static int NUM_WORLDS = 3;
	//---------------------
	
	//TUTORIALS-----------
	public static string BUNGEE_SELECTED = "BungeeSelected";
	public static string SLINGSHOT_DRAG = "DragTail";
	public static string SHOT_BUNGEE = "ShotBungee";
	//--------------------
	
	//PARTICLES-----------
	public static float PARTICLES_OFFSET_Z = -10;
	//--------------------
	
	//SWITCH--------------
	public static int SWITCH_BLUE_SPRITE_ID = 2;
	public static int SWITCH_GREEN_SPRITE_ID = 6;
	public static int SWITCH_ORANGE_SPRITE_ID = 9;
	public static int SWITCH_PURPLE_SPRITE_ID = 3;
	public static int SWITCH_RED_SPRITE_ID = 8;
	public static int SWITCH_YELLOW_SPRITE_ID = 10;
	//--------------------
	
    //Purchases Text Messages-----
	public static String PURCHASE_FAILED = "An error has occurred while trying to purchase.";
	public static String PURCHASE_CANCELLED_IOS = "Purchase canceled.";
	public static String PURCHASE_CANCELLED_ANDROID = "Could not connect to Google Play Store.";
	public static String RESTORE_FAILED = "An error has occurred while trying to restore previous purchases.";
	public static String RESTORE_ERROR = "Could not find a purchase to restore. Please ensure you made a purchase, confirm your network connection, and try again later.";
	//----------------------------
	
	//OPEN LEVELS AND END LEVEL DELAY------
	public static float LOAD_LEVEL_DELAY = 0.25f;
	//-------------------------------------
	
	public static void  Init ()
	{
		player = GameObject.Find("Player");
	}
	
	public static void  CleanScene ()
	{
		// FindObjectsOfType returns only active objects, so inactive ones survive this pass.
		GameObject[] gameObjects = (GameObject[]) UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		for(int i = 0; i < gameObjects.Length; i++)
		{
			if (!(gameObjects[i].CompareTag("DontDestroyOnLoad")))
			{
				UnityEngine.Object.Destroy(gameObjects[i]);
			}
		}
		// Unused assets are released and a collection is forced after the destroy pass, and
		// timeScale goes back to 1 so the next scene does not start paused or slowed.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Time.timeScale = 1.0f;
	}
	
	public static void LoadLevel(bool clean)
	{
		// Adds the LoadScene scene on top of what is loaded, so current objects stay unless
		// CleanScene removed them.
		Application.LoadLevelAdditive("LoadScene");
	}
	
	public virtual void Main ()
	{
	}
}
