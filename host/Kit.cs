// Helpers for the scene builders: objects, widgets, buttons and blank placeholder art and sound,
// set up as the editor's inspector would.
using UnityEngine;

public static class Kit
{
	public static GameObject Obj(string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	public static UILabel Label(string name, Transform parent, float x, float y, string text)
	{
		UILabel label = Add<UILabel>(Obj(name, parent, x, y));
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, Transform parent, float x, float y, string spriteName)
	{
		UISprite sprite = Add<UISprite>(Obj(name, parent, x, y));
		sprite.spriteName = spriteName;
		return sprite;
	}

	// A button: a sprite with a collider, a message per target and function, and its click sound.
	public static GameObject Button(string name, Transform parent, float x, float y, params object[] targetsAndFunctions)
	{
		GameObject button = Sprite(name, parent, x, y, name).gameObject;
		BoxCollider box = Add<BoxCollider>(button);
		box.size = new Vector3(80, 50, 1);
		for (int i = 0; i + 1 < targetsAndFunctions.Length; i += 2)
		{
			UIButtonMessage message = Add<UIButtonMessage>(button);
			message.target = (GameObject)targetsAndFunctions[i];
			message.functionName = (string)targetsAndFunctions[i + 1];
		}
		Add<UIButtonSound>(button).audioClip = Clip("Click", 0.2f);
		Add<GUIButtonSound>(button);
		return button;
	}

	public static T Tween<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = Add<T>(go);
		tween.duration = duration;
		tween.enabled = false;
		return tween;
	}

	public static AudioClip Clip(string name, float seconds) { return new AudioClip(name, seconds); }

	public static MeshRenderer Art(GameObject go)
	{
		return Add<MeshRenderer>(go);
	}

	// The interface root: far from the level, so its colliders never meet the level's bodies or
	// the camera's rays; its children are laid out in screen pixels from the centre.
	public static Transform Root(string name)
	{
		GameObject root = Obj(name, null, 10000, 10000);
		Add<UIRoot>(root);
		Add<GUIRootAdapter>(root);
		GameObject guiCamera = Obj("GUICamera", root.transform, 0, 0);
		Add<Camera>(guiCamera);
		Add<AspectRatioFixer>(guiCamera);
		return root.transform;
	}

	public static Camera ViewCamera(string name, float x, float y, float size)
	{
		GameObject go = Obj(name, null, x, y);
		go.transform.localPosition = new Vector3(x, y, -100);
		Camera camera = Add<Camera>(go);
		camera.orthographicSize = size;
		return camera;
	}

	// The engine's audio manager: the sound bank and the sources the music and effects play on.
	public static GameObject AudioManager()
	{
		GameObject go = Obj("AudioManager", null, 0, 0);
		AudioController controller = Add<AudioController>(go);
		SoundBank bank = Add<SoundBank>(go);
		controller.soundBank = bank;
		controller.audioSources = new AudioSource[] { Add<AudioSource>(go), Add<AudioSource>(go), Add<AudioSource>(go), Add<AudioSource>(go) };
		bank.mainTheme = Clip("MainTheme", 90);
		bank.mainThemeBackground = Clip("MainThemeBackground", 90);
		bank.youLoseSound = Clip("YouLose", 2);
		bank.youWinSound = Clip("YouWin", 2);
		bank.candadoTipo1 = Clip("LockOpen", 1);
		bank.candadoTipo2 = Clip("LockBreak", 1);
		bank.cageExplosion = Clip("CageExplosion", 1);
		bank.crashSoundFX = Clip("Crash", 1);
		bank.crashGlassSoundFX = Clip("CrashGlass", 1);
		bank.crashWoodSoundFX = Clip("CrashWood", 1);
		bank.magnetSoundFX = Clip("Magnet", 1);
		bank.pickupCoinSoundFX = Clip("PickupCoin", 1);
		return go;
	}

	// The GameDirector object every scene has, with the plug-ins prefab it makes when missing.
	public static GameDirector Director()
	{
		GameObject go = Obj("GameDirector", null, 0, 0);
		GameDirector director = Add<GameDirector>(go);
		Add<ParticlesPrefabs>(go);
		GameObject plugins = Obj("Plugins_Android", null, 0, 0);
		Add<GreeManager>(Obj("Gree", plugins.transform, 0, 0));
		Add<PurchaseManager>(Obj("Billing", plugins.transform, 0, 0));
		Engine.MakePrefab(plugins);
		director.pluginsAndroid = plugins;
		return director;
	}
}
