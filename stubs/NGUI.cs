// Replacement for the NGUI interface plug-in: the widgets the game sets (UILabel text, UISprite
// sprite name), buttons (a click, sent by the host as OnClick, runs UIButtonMessage and
// UIButtonSound), UIRoot, the tweens and the scroll camera of the level menu with the game's own
// members. Nothing is drawn; the host's screen dump reads labels and sprites.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
}

public class UIRoot : MonoBehaviour
{
	public bool automatic = true;
	public int manualHeight = 720;
}

// On a click, sends functionName to target (its own object when none) with the button's object.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

// On a click, plays its clip at its volume.
public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;

	void OnClick()
	{
		if (!enabled || audioClip == null) return;
		AudioSource source = (AudioSource)GetComponent(typeof(AudioSource)) ?? (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		source.clip = audioClip;
		source.volume = volume;
		source.Play();
	}
}

// Runs from its factor (0 at "from", 1 at "to") toward the end Play chose, in real time; at the
// end it stops and sends callWhenFinished to eventReceiver. Play goes on from where the tween is;
// Reset puts it back at its start.
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	float direction = 1f;

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void Reset()
	{
		factor = direction < 0 ? 1f : 0f;
		Sample(factor);
	}

	void Update()
	{
		factor += direction * (duration > 0 ? Engine.FrameTime / duration : 1f);
		bool finished = factor >= 1f || factor <= 0f;
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (!finished) return;
		enabled = false;
		if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}

	void Sample(float f)
	{
		float pi = Mathf.PI;
		switch (method)
		{
			case Method.EaseIn: f = 1f - Mathf.Sin(0.5f * pi * (1f - f)); break;
			case Method.EaseOut: f = Mathf.Sin(0.5f * pi * f); break;
			case Method.EaseInOut: f = 0.5f - 0.5f * Mathf.Cos(pi * f); break;
		}
		OnUpdate(f);
	}

	protected abstract void OnUpdate(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localPosition = Vector3.LerpUnclamped(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, f)); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = Vector3.LerpUnclamped(from, to, f); }
}

// Tints the widget; the tint has nothing to draw on here, so it is kept as color.
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	public Color color = Color.white;

	protected override void OnUpdate(float f) { color = Color.Lerp(from, to, f); }
}

// The level menu's scroll camera, with the game's members: the world stops (waypoints), the world
// last shown, and SetBg, which changes the background for a world (art, so nothing to change here).
public class UIDraggableCamera : MonoBehaviour
{
	public Transform[] waypoints;
	public int LastWorld;

	public void SetBg(int world)
	{
	}
}
