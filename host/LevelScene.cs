// A level "W-L", one layout for all (world units, ground at y = 0): the slingshot at the left with
// six bungees queued behind it; a purple target up at (400, 290), which a full pull at 45 degrees
// reaches, with its lock, switch, cage and captives; a coin, a stone, an ice block, two wood blocks
// side by side, a pool of water and a fake target. Level 1-1 also has tutorial pages and tips.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Bungee picks a name by the colour's enum value, so this order has to follow EColor's
	/// numbering; a value of 6 or more throws IndexOutOfRangeException.
	/// </summary>
	static readonly string[] colourNames = { "Blue", "Green", "Orange", "Purple", "Red", "Yellow" };

	/// <summary>
	/// The TutorialController added below reads StepList.Count in its Start to choose tutorial
	/// mode. Only LevelGUI, called last, fills that list, so the list must be complete before Start
	/// runs. A level with no pages starts playing at once.
	/// </summary>
	public static void Level()
	{
		Kit.AudioManager();
		GameDirector director = Kit.Director();
		GameObject gd = director.gameObject;
		Kit.Add<InputManager>(gd);
		// The bounds run from x = -600 to 1400 and from y = 0 to 1200. The bungees, blocks and
		// targets placed below, from the last queued bungee at x = -450 to the second wood block's
		// right edge at 780, all lie inside them.
		Kit.Add<LevelAttributes>(gd).bounds = new Rect(-600, 0, 2000, 1200);
		Kit.Add<BungeesManager>(gd);
		TutorialController tutorial = Kit.Add<TutorialController>(gd);
		Effects((ParticlesPrefabs)gd.GetComponent(typeof(ParticlesPrefabs)));

		// An orthographic size is half the view's height, so a camera centred at y = 500 with size
		// 500 sees from the ground line y = 0 up to 1000.
		Camera main = Kit.ViewCamera("Main Camera", 0, 500, 500);
		main.gameObject.tag = "MainCamera";
		Kit.Add<CameraController>(main.gameObject);
		EditorCameraController editorCamera = Kit.Add<EditorCameraController>(main.gameObject);
		editorCamera.parallaxCameraBackground = Kit.ViewCamera("ParallaxCamera_Background", 0, 500, 500);
		editorCamera.parallaxCameraClouds = Kit.ViewCamera("ParallaxCamera_Clouds", 0, 500, 500);
		editorCamera.parallaxCameraMidground = Kit.ViewCamera("ParallaxCamera_Midground", 0, 500, 500);

		// Centred 50 below zero with a height of 100, the ground's top face lies on y = 0, the
		// line the other bodies are set on. It spans x from -650 to 1450.
		GameObject ground = Body("Ground", 400, -50, 2100, 100);
		ground.tag = "Foreground";

		// The launcher box spans y = 30 to 170. The three locators and the puller share one point,
		// (-200, 140), 40 above its centre.
		GameObject launcher = Body("Launcher", -200, 100, 100, 140);
		SlingshotController slingshot = Kit.Add<SlingshotController>(launcher);
		Kit.Obj("OriginPositionLocator", null, -200, 140);
		Kit.Obj("BungeeToBeShotLocator", null, -200, 140);
		GameObject puller = Kit.Obj("Launcher_base_puller", null, -200, 140);
		Kit.Art(puller);
		TweenPosition pullerTween = Kit.Tween<TweenPosition>(puller, 0.1f);
		pullerTween.from = pullerTween.to = puller.transform.localPosition;
		slingshot.tArrow = Kit.Obj("Arrow", launcher.transform, 0, 120);
		Kit.Art(slingshot.tArrow);
		slingshot.blueLine = Kit.Add<tk2dSprite>(Kit.Obj("BlueLine", launcher.transform, 0, 40));
		Kit.Art(slingshot.blueLine.gameObject);
		slingshot.predictionMarkPrefab = Prefab("PredictionMark");
		Kit.Add<tk2dSprite>(slingshot.predictionMarkPrefab);

		GameObject lastShotMark = Kit.Obj("LastShotMark", null, -200, 140);
		Kit.Art(lastShotMark);
		Kit.Add<LastShotMarkController>(lastShotMark).trailMarkPrefab = Prefab("TrailMark");

		EColor[] queue = { EColor.ePURPLE, EColor.eGREEN, EColor.eBLUE, EColor.eYELLOW, EColor.eRED, EColor.eORANGE };
		// The queue runs left from the launcher, 32 units apart, one bungee's diameter. The six
		// spheres touch in a row from x = -290 (purple, first) to -450 (orange).
		for (int i = 0; i < queue.Length; i++) Bungee(queue[i], -290 - 32 * i);

		GameObject target = Kit.Obj("Target_Purple", null, 400, 290);
		target.tag = "Target";
		Kit.Art(target);
		TargetController targetController = Kit.Add<TargetController>(target);
		targetController.targetColor = EColor.ePURPLE;
		targetController.lockAnimationPrefab = Prefab("LockAnimation");
		Kit.Add<LockAnimationController>(targetController.lockAnimationPrefab);

		GameObject lockObject = Kit.Obj("Lock_Purple", null, 440, 250);
		Kit.Art(lockObject);
		LockController lockController = Kit.Add<LockController>(lockObject);
		lockController.lockColor = EColor.ePURPLE;
		lockController.target = target;

		// Like the stone, ice, wood and water below, the switch is centred at half its height, so
		// its bottom rests on y = 0.
		GameObject switchBlock = Body("Switch_Purple", 250, 20, 40, 40);
		Kit.Add<tk2dSprite>(switchBlock).spriteId = 1;
		Kit.Add<SwitchBlockController>(switchBlock).switchColor = EColor.ePURPLE;

		Kit.Art(Kit.Obj("cage", null, 560, 60));
		for (int i = 1; i <= 4; i++)
		{
			GameObject captive = Kit.Obj("Captive" + i, null, 500 + 30 * i, 30);
			Kit.Art(captive);
			Kit.Add<Animation>(captive).AddClip(new AnimationClip("Captive_Cheer", 1), "Captive_Cheer");
			Kit.Add<CaptiveController>(captive);
		}

		GameObject coin = Kit.Obj("Coin", null, 100, 238);
		Kit.Art(coin);
		SphereCollider coinCollider = Kit.Add<SphereCollider>(coin);
		coinCollider.radius = 20;
		// As a trigger, the coin's sphere reports contact without stopping or bouncing what passes
		// through it.
		coinCollider.isTrigger = true;
		Kit.Add<AudioSource>(coin);
		Kit.Add<CoinController>(coin);

		// The stone gets no Rigidbody, unlike the ice and the wood, so physics leaves it fixed
		// where it stands.
		Kit.Add<StoneBlockController>(Body("Stone", 480, 60, 40, 120));
		GameObject ice = Body("Ice", 600, 50, 40, 100);
		Kit.Add<Rigidbody>(ice);
		Kit.Add<IceBlockController>(ice);
		for (int i = 1; i <= 2; i++)
		{
			// Wood1 sits at x = 720 and Wood2 at 760. At 40 wide each, they meet at x = 740.
			GameObject wood = Body("Wood" + i, 680 + 40 * i, 40, 40, 80);
			Kit.Add<Rigidbody>(wood);
			Kit.Add<WoodBlockController>(wood);
		}

		GameObject water = Body("Water", 360, 30, 120, 60);
		water.tag = "Water";
		// water.collider is the box that Body added. As a trigger, it lets bodies fall in instead
		// of landing on it. It spans x = 300 to 420, under the target.
		water.collider.isTrigger = true;
		Kit.Add<WaterTrigger>(water);

		GameObject fake = Kit.Obj("FakeTarget", null, -50, 500);
		Kit.Art(fake);
		Kit.Add<FakeTargetController>(fake);

		// Only the scene loaded as "1-1" gets tutorial pages. That name has the same "world-level"
		// form as the menu's level buttons.
		LevelGUI(gd, tutorial, Application.loadedLevelName == "1-1");
	}

	// Something seen with a box of that size in the level's plane.
	static GameObject Body(string name, float x, float y, float width, float height)
	{
		GameObject go = Kit.Obj(name, null, x, y);
		Kit.Art(go);
		Kit.Add<BoxCollider>(go).size = new Vector3(width, height, 40);
		return go;
	}

	static GameObject Prefab(string name)
	{
		GameObject prefab = Kit.Obj(name, null, 0, 0);
		Kit.Art(prefab);
		Engine.MakePrefab(prefab);
		return prefab;
	}

	static void Bungee(EColor colour, float x)
	{
		// An index of 3 gives "Purple": the object becomes "Bungee_Purple" and its clips
		// "PurpleDrag", "PurpleHello", "PurpleRelease" and "PurpleSuccess".
		string name = colourNames[(int)colour];
		GameObject bungee = Kit.Obj("Bungee_" + name, null, x, 16);
		bungee.tag = "Bungee";
		Kit.Art(bungee);
		Kit.Add<Rigidbody>(bungee);
		Kit.Add<SphereCollider>(bungee).radius = 16;
		Animation animation = Kit.Add<Animation>(bungee);
		for (int i = 3; i <= 5; i++) animation.AddClip(new AnimationClip("Bungee_Ani_0" + i, 1), "Bungee_Ani_0" + i);
		Kit.Tween<TweenPosition>(bungee, 0.5f);
		BungeeController controller = Kit.Add<BungeeController>(bungee);
		controller.bungeeColor = colour;
		controller.hitPower = 60;
		controller.dragSound = Kit.Clip(name + "Drag", 0.5f);
		controller.helloSound = Kit.Clip(name + "Hello", 0.5f);
		controller.releaseSound = Kit.Clip(name + "Release", 0.5f);
		controller.successSound = Kit.Clip(name + "Success", 0.5f);
		Kit.Art(Kit.Obj("tag", bungee.transform, 0, 24));
	}

	// The effects, each gone after a while, and the panel that shows a score rising from a spot.
	static void Effects(ParticlesPrefabs particles)
	{
		// Nine effects go through Effect and get an AutoDestroy with a life of 1. The fire prefab
		// gets an AutoDeactivate instead.
		particles.arcoParticleExplosionPrefab = Effect("ArcoExplosion");
		particles.arco2ParticleExplosionPrefab = Effect("Arco2Explosion");
		particles.circularParticleExplosionPrefab = Effect("CircularExplosion");
		particles.circular2ParticleExplosionPrefab = Effect("Circular2Explosion");
		particles.explode01ParticleExplosionPrefab = Effect("Explode01Explosion");
		particles.iceParticlesPrefab = Effect("IceParticles");
		particles.rayParticlesPrefab = Effect("RayParticles");
		particles.waterParticlesPrefab = Effect("WaterParticles");
		particles.woodParticlesPrefab = Effect("WoodParticles");
		particles.fireParticlesPrefab = Prefab("FireParticles");
		Kit.Add<AutoDeactivate>(particles.fireParticlesPrefab);

		GameObject panel = Kit.Obj("ScorePanel", null, 0, 0);
		// The label is built under the panel before the panel goes to Engine.MakePrefab. It starts
		// empty, with a disabled one-second tween.
		GameObject label = Kit.Label("ScoreLabel", panel.transform, 0, 0, string.Empty).gameObject;
		Kit.Tween<TweenPosition>(label, 1f);
		Kit.Add<AutoDeactivate>(label);
		Kit.Add<Score>(label);
		Engine.MakePrefab(panel);
		particles.scorePanelPrefab = panel;
	}

	static GameObject Effect(string name)
	{
		GameObject effect = Prefab(name);
		Kit.Add<AutoDestroy>(effect).lifeTime = 1f;
		return effect;
	}

	// The panels the GameDirector finds and hides at its start; the tutorial pages and tips of 1-1.
	static void LevelGUI(GameObject gd, TutorialController tutorial, bool withTutorial)
	{
		Transform root = Kit.Root("UI Root");
		// GUIManager receives every button message built below except the tutorial's Next buttons.
		// Those go to the director object that holds TutorialController.
		GameObject gui = Kit.Obj("GUIManager", root, 0, 0);
		Kit.Add<GUIManager>(gui);

		Transform inGame = Kit.Obj("InGameGUI", root, 0, 0).transform;
		Kit.Add<LevelCurrentScoreController>(Kit.Label("Score", inGame, -380, 290, string.Empty).gameObject);
		Kit.Add<TimerController>(Kit.Label("Timer", inGame, 0, 290, string.Empty).gameObject);
		Kit.Add<GUIBonusScore>(Kit.Label("Bonus", inGame, 200, 290, string.Empty).gameObject);
		Kit.Add<CurrentLevelID>(Kit.Label("LevelName", inGame, -380, 250, string.Empty).gameObject);
		Kit.Button("BtnPause", inGame, 420, 280, gui, "TogglePauseGame");

		Transform pause = Kit.Obj("Pause", root, 0, 0).transform;
		Kit.Label("PauseText", pause, 0, 200, "Paused");
		Kit.Button("BtnContinue", pause, 0, 100, gui, "ToggleContinueGame");
		Kit.Button("BtnRestart", pause, 0, 30, gui, "RestartLevel");
		Kit.Button("BtnSelectLevel", pause, 0, -40, gui, "SelectLevel");
		Kit.Button("BtnHelp", pause, 0, -110, gui, "HelpBtn");
		Kit.Button("BtnAudio", pause, -100, -200, gui, "ToggleAudio");
		Kit.Button("BtnWeb", pause, 100, -200, gui, "GoWeb");

		Transform won = Kit.Obj("LevelCompleted", root, 0, 0).transform;
		Transform stars = Kit.Obj("Stars", won, 0, 200).transform;
		Kit.Add<LevelCurrentStars>(stars.gameObject);
		for (int i = 1; i <= 3; i++)
			Kit.Add<StarController>(Kit.Sprite("Star" + i, stars, (i - 2) * 80, 0, "Star02").gameObject).starID = i;
		Kit.Add<LevelCurrentScoreController>(Kit.Label("LevelScore", won, -150, 100, string.Empty).gameObject);
		Kit.Add<LevelHighScoreController>(Kit.Label("LevelHighScore", won, 150, 100, string.Empty).gameObject);
		Kit.Add<GUIBonusScore>(Kit.Label("LevelBonus", won, -150, 50, string.Empty).gameObject);
		Kit.Add<WorldCurrentScoreController>(Kit.Label("WorldScore", won, 150, 50, string.Empty).gameObject);
		Kit.Sprite("W_NewHiScore", won, 300, 100, "NewHighScore");
		Kit.Button("BtnNext", won, 200, -150, gui, "LoadNextLevel");
		Kit.Button("BtnRestartWin", won, 0, -150, gui, "RestartLevel");
		Kit.Button("BtnSelectLevelWin", won, -200, -150, gui, "SelectLevel");
		Kit.Button("BtnLeaderboard", won, 0, -250, gui, "ShowWorldLeaderboard");

		Transform lost = Kit.Obj("LevelFailed", root, 0, 0).transform;
		Kit.Label("FailedText", lost, 0, 100, "Level failed");
		Kit.Button("BtnRestartLose", lost, 100, -150, gui, "RestartLevel");
		Kit.Button("BtnSelectLevelLose", lost, -100, -150, gui, "SelectLevel");

		Transform worldDone = Kit.Obj("WorldCompleted", root, 0, 0).transform;
		Kit.Add<WorldCurrentCompleted>(Kit.Label("WorldCompletedText", worldDone, 0, 100, string.Empty).gameObject);
		Kit.Button("BtnNextWorld", worldDone, 100, -150, gui, "LoadNextWorld");
		Kit.Button("BtnSelectLevelWorld", worldDone, -100, -150, gui, "SelectLevel");

		// TutorialController.InitializeHelp finds this object by the name "HelpGUI", and
		// ShowHelpPage counts its direct children. The child order is therefore the page order,
		// and nothing but pages may hang from it. Every page carries buttons with the same two
		// names.
		Transform help = Kit.Obj("HelpGUI", root, 0, 0).transform;
		for (int i = 1; i <= 3; i++)
		{
			Transform page = Kit.Obj("HelpPage" + i, help, 0, 0).transform;
			Kit.Label("HelpText" + i, page, 0, 100, "Help page " + i);
			Kit.Button("BtnHelpPrev", page, -150, -200, gui, "PreviousHelp");
			Kit.Button("BtnHelpNext", page, 150, -200, gui, "NextHelp");
		}

		Kit.Sprite("TutorialShade", Kit.Obj("TutorialGUI", root, 0, 0).transform, 0, 0, "Shade");

		// Returning here leaves StepList empty, so TutorialController.Start turns tutorial mode
		// off.
		if (!withTutorial) return;
		string[] pages = { "Tap a bungee to load it", "Pull the slingshot back and let go", "Tap during the flight for the bungee's power" };
		for (int i = 0; i < pages.Length; i++)
		{
			// Pages start hidden and enter StepList in order. NextStep then walks them: with Index
			// 0 it shows page 1 and Index becomes 1. With Index 3 it hides page 3 and, finding no
			// fourth page, calls OnTip.
			GameObject page = Kit.Obj("TutorialPage" + (i + 1), root, 0, 0);
			Kit.Label("TutorialText" + (i + 1), page.transform, 0, 100, pages[i]);
			Kit.Button("BtnTutorialNext", page.transform, 300, -250, gd, "NextStep");
			page.SetActiveRecursively(false);
			tutorial.StepList.Add(page);
		}
		// The tip labels are named with the GameUtils constants that DeactivateStep looks up.
		// Renaming either side breaks the check that ends tutorial mode.
		Transform tips = Kit.Obj("Tips", root, 0, 0).transform;
		Kit.Label(GameUtils.BUNGEE_SELECTED, tips, -300, 0, "Tap a bungee");
		Kit.Label(GameUtils.SLINGSHOT_DRAG, tips, -300, -60, "Pull the slingshot");
		Kit.Label(GameUtils.SHOT_BUNGEE, tips, -300, -120, "Let go to shoot");
	}
}
