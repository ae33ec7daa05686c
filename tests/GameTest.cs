using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh install: no objects, no saved values, time at zero, the plain
// phone's settings, and the host's scenes registered. The log is captured.
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(log);
		PlayerPrefs.UseFile(null);
		Restart();
		Application.RegisterLogCallback(null);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Debug.isDebugBuild = false;
		Social.Reset();
		IABAndroid.AnswerForTest(GameUtils.PRODUCT_IDENTIFIERS, IABAndroid.TestAnswer.Unpaid);
		UnityEngine.Random.seed = 7;
		Scenes.Register();
	}

	// What a new start of the program forgets: its objects, the game manager, the sign-in and the
	// volume. Saved values stay.
	protected static void Restart()
	{
		Engine.Reset();
		typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Gree.Authorizer.Logout();
		AudioListener.volume = 1;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(Engine.exceptions);
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Player.Frames(2);
	}

	protected static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		Assert.True(found, name + " is not on the screen");
		return found;
	}

	protected static T Get<T>(string name) where T : Component
	{
		return (T)Find(name).GetComponent(typeof(T));
	}

	protected static bool Shown(string name) { return GameObject.Find(name); }

	protected static GameManager Game { get { return GameManager.GetInstance(); } }
	protected static GameDirector Director { get { return Get<GameDirector>("GameDirector"); } }
	protected static MainMenuController Menu { get { return Get<MainMenuController>("MainMenuController"); } }
	protected static CameraController View { get { return (CameraController)Camera.main.GetComponent(typeof(CameraController)); } }

	// The main menu of a first start, past the sign-in prompt.
	protected static void StartMenu()
	{
		Load("Splash");
		Player.Frames(2);
		if (Shown("BtnGreeCancel")) Player.Click("BtnGreeCancel");
	}

	// A level loaded directly, played up to its selection view.
	protected static void StartLevel(string level)
	{
		Load(level);
		Player.Wait(3.5f);
	}

	// Runs frames until the condition holds, for at most that many seconds.
	protected static void WaitFor(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 30 && !condition(); i++) Engine.Frame();
		Assert.True(condition(), "still waiting after " + seconds + " s");
	}

	protected static int Count(string name)
	{
		int count = 0;
		foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			if (go.name == name) count++;
		return count;
	}

	protected static Vector3 OnScreen(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

	protected static void TapOn(string name)
	{
		Vector3 at = OnScreen(Find(name));
		Player.Tap(at.x, at.y);
	}

	// Taps the bungee into the slingshot and waits until the view is back for the shot.
	protected static BungeeController LoadBungee(string colour)
	{
		TapOn("Bungee_" + colour);
		Player.Wait(2);
		Assert.Equal(ECameraState.eSTATE_DRAG, View.currentState);
		return Get<BungeeController>("Bungee_" + colour);
	}

	// Pulls the slingshot back from its origin, away from the angle of the shot, and lets go.
	protected static void Pull(float degrees, float length)
	{
		Vector3 origin = Find("OriginPositionLocator").transform.position;
		float radians = degrees * Mathf.Deg2Rad;
		Vector3 finger = origin - new Vector3(Mathf.Cos(radians), Mathf.Sin(radians), 0) * length;
		Vector3 from = Camera.main.WorldToScreenPoint(origin), to = Camera.main.WorldToScreenPoint(finger);
		Player.Drag(from.x, from.y, to.x, to.y);
	}

	protected static BungeeController Shoot(string colour, float degrees)
	{
		BungeeController bungee = LoadBungee(colour);
		Pull(degrees, 100);
		Player.Wait(0.2f);
		Assert.Equal(EBungeeState.eSTATE_FLYING, bungee.currentState);
		return bungee;
	}
}
