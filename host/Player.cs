// What the phone does: turns commands into frames of touches and keys, clicks buttons, and tells
// what is on the screen. Screen pixels, origin bottom-left.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Player
{
	public const string Commands = "wait S | tap X Y | doubletap X Y | drag X1 Y1 X2 Y2 | pinch PIXELS | key Escape|Menu | click NAME | show | prefs";

	// Runs one command line; false when it is not a command.
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try
		{
			switch (w[0])
			{
				case "wait": Wait(F(w[1])); return true;
				case "tap": Tap(F(w[1]), F(w[2])); return true;
				case "doubletap": DoubleTap(F(w[1]), F(w[2])); return true;
				case "drag": Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4])); return true;
				case "pinch": Pinch(F(w[1])); return true;
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); return true;
				case "click": Click(line.Trim().Substring(5).Trim()); return true;
				case "show": Console.Write(Show()); return true;
				case "prefs": Console.Write(Prefs()); return true;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
		}
		return false;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quitRequested; i++) Engine.Frame();
	}

	public static void Wait(float seconds) { Frames((int)Math.Round(seconds / Engine.FrameTime)); }

	static Touch Finger(int id, float x, float y, TouchPhase phase, int taps, Vector2 delta)
	{
		return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase, tapCount = taps, deltaPosition = delta };
	}

	static void Touches(params Touch[] touches)
	{
		Input.SetTouches(touches);
		Engine.Frame();
	}

	public static void Tap(float x, float y)
	{
		Touches(Finger(0, x, y, TouchPhase.Began, 1, Vector2.zero));
		Touches(Finger(0, x, y, TouchPhase.Ended, 1, Vector2.zero));
	}

	public static void DoubleTap(float x, float y)
	{
		Tap(x, y);
		Touches(Finger(0, x, y, TouchPhase.Began, 2, Vector2.zero));
		Touches(Finger(0, x, y, TouchPhase.Ended, 2, Vector2.zero));
	}

	// Down at the first point, ten frames of moving to the second; the finger lifts as it goes
	// on, one step further, so a swipe keeps its speed.
	public static void Drag(float x1, float y1, float x2, float y2)
	{
		const int steps = 10;
		Touches(Finger(0, x1, y1, TouchPhase.Began, 1, Vector2.zero));
		Vector2 step = new Vector2((x2 - x1) / steps, (y2 - y1) / steps);
		for (int i = 1; i <= steps; i++)
			Touches(Finger(0, x1 + step.x * i, y1 + step.y * i, TouchPhase.Moved, 1, step));
		Touches(Finger(0, x2 + step.x, y2 + step.y, TouchPhase.Ended, 1, step));
	}

	// Two fingers either side of the centre move apart (spread, +) or together (pinch, -).
	public static void Pinch(float pixels)
	{
		const int steps = 10;
		float cx = Screen.width * 0.5f, cy = Screen.height * 0.5f;
		float half = 150, move = Mathf.Max(pixels * 0.5f, 10 - half) / steps;
		Touches(Finger(0, cx - half, cy, TouchPhase.Began, 1, Vector2.zero), Finger(1, cx + half, cy, TouchPhase.Began, 1, Vector2.zero));
		for (int i = 1; i <= steps; i++)
		{
			float h = half + move * i;
			Touches(Finger(0, cx - h, cy, TouchPhase.Moved, 1, new Vector2(-move, 0)), Finger(1, cx + h, cy, TouchPhase.Moved, 1, new Vector2(move, 0)));
		}
		float end = half + move * steps;
		Touches(Finger(0, cx - end, cy, TouchPhase.Ended, 1, Vector2.zero), Finger(1, cx + end, cy, TouchPhase.Ended, 1, Vector2.zero));
	}

	public static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Frame();
	}

	// A button of the interface by its object's name, else an OnGUI button by its text drawn in the
	// last frame; then a frame.
	public static void Click(string name)
	{
		GameObject button = GameObject.Find(name);
		if (button && button.collider)
		{
			if (button.collider.enabled) button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			else Console.WriteLine(name + " can't be clicked");
		}
		else if (GUI.drawn.Contains("[" + name + "]")) GUI.Click(name);
		else Console.WriteLine("no button " + name + " on the screen");
		Engine.Frame();
	}

	public static string Show()
	{
		StringBuilder screen = new StringBuilder();
		screen.AppendLine("scene: " + Application.loadedLevelName + ", game state: " + GameManager.GetInstance().gameState);
		Camera main = Camera.main;
		CameraController cameraController = main ? (CameraController)main.GetComponent(typeof(CameraController)) : null;
		if (cameraController) screen.AppendLine("camera: " + cameraController.currentState + " at " + main.transform.position + " size " + main.orthographicSize.ToString("F0"));
		GameObject menu = GameObject.Find("MainMenuController");
		if (menu) screen.AppendLine("menu: " + ((MainMenuController)menu.GetComponent(typeof(MainMenuController))).currentState);
		foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			string what = Looks(go);
			if (what == null) continue;
			Vector3 at;
			if (!OnScreen(go, main, out at)) continue;
			screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:F0}, {2:F0}){3}", go.name, at.x, at.y, what));
		}
		foreach (string drawn in GUI.drawn) screen.AppendLine("  gui: " + drawn);
		return screen.ToString();
	}

	// What is seen of the object: a label's text, a sprite, or a drawn shape; null when nothing.
	static string Looks(GameObject go)
	{
		UILabel label = (UILabel)go.GetComponent(typeof(UILabel));
		if (label && label.enabled) return " \"" + label.text + "\"";
		UISprite sprite = (UISprite)go.GetComponent(typeof(UISprite));
		if (sprite && sprite.enabled) return " sprite " + sprite.spriteName;
		tk2dSprite sprite2d = (tk2dSprite)go.GetComponent(typeof(tk2dSprite));
		if (sprite2d) return " sprite #" + sprite2d.spriteId + " scale " + sprite2d.scale;
		Renderer renderer = (Renderer)go.GetComponent(typeof(Renderer));
		return renderer && renderer.enabled ? string.Empty : null;
	}

	// Interface objects sit in pixels from the centre of their root (less the scroll of a level
	// page; pages scrolled away are off the screen); the level's objects are seen by the camera.
	static bool OnScreen(GameObject go, Camera main, out Vector3 at)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIDraggableCamera scroll;
			if (Scenes.scrolled.TryGetValue(t.gameObject, out scroll))
			{
				at = go.transform.position - scroll.transform.position + new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);
				return at.x >= 0 && at.x <= Screen.width;
			}
			if (t.GetComponent(typeof(UIRoot)))
			{
				at = go.transform.position - t.position + new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);
				return true;
			}
		}
		at = main ? main.WorldToScreenPoint(go.transform.position) : go.transform.position;
		return true;
	}

	public static string Prefs()
	{
		StringBuilder prefs = new StringBuilder();
		foreach (KeyValuePair<string, int> pair in PlayerPrefs.All) prefs.AppendLine("  " + pair.Key + "=" + pair.Value);
		return prefs.ToString();
	}
}
