// The scenes, built in code with just the objects the scripts find, need or click: "Splash",
// "MainMenu", "LoadScene" and one layout for every level "W-L".
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	public const int Worlds = 3;
	public const int Levels = 21;

	// The menu's scrolled level pages and the scroll camera that shows them.
	public static readonly Dictionary<GameObject, UIDraggableCamera> scrolled = new Dictionary<GameObject, UIDraggableCamera>();

	public static void Register()
	{
		Screen.SetResolution(960, 640, true);
		Physics.gravity = new Vector3(0, -200, 0);
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("LoadScene", LoadScene);
		for (int world = 1; world <= Worlds; world++)
			for (int level = 1; level <= Levels; level++)
				Engine.RegisterScene(world + "-" + level, Level);
	}

	public static void Splash()
	{
		Transform root = Kit.Root("UI Root");
		Kit.Add<SplashScreenController>(Kit.Sprite("SplashScreen", root, 0, 0, "Splash").gameObject);
	}

	// Loaded on top of the scene it leaves: the loading picture while the next scene comes.
	public static void LoadScene()
	{
		Kit.Add<LoadMenuController>(Kit.Obj("LoadMenuController", null, 0, 0));
		GameObject root = Kit.Obj("UI Root (Loading)", null, 10000, 10000);
		Kit.Add<UIRoot>(root);
		Kit.Add<LoadingScreenBackgroundScale>(Kit.Sprite("LoadingBackground", root.transform, 0, 0, "LoadingScreen").gameObject);
		Kit.Label("LoadingText", root.transform, 0, -200, "Loading...");
	}
}
