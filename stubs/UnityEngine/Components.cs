// Stand-in for the engine's built-in components that draw or sound: Camera (orthographic view math
// along +z; nothing is drawn), Renderer, AudioSource, AudioListener and Animation. Clips are blank
// placeholders with a name and a length; a started sound is reported to whoever listens (the host
// prints it).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Half the height of the view, in world units.
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = (Camera)go.GetComponent(typeof(Camera));
					if (c && c.enabled) return c;
				}
				return null;
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2f * orthographicSize) + 0.5f, w.z - p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class AudioClip : Object
	{
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; private set; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		// Each sound that starts, for whoever listens (the host prints it).
		public static event Action<AudioSource> Started;

		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		bool playing;
		float startedAt;

		// A clip that does not loop stops once its length has passed.
		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length); }
		}

		public void Play() { Play(0); }

		// The delay is in samples at 44100 per second.
		public void Play(ulong delay)
		{
			if (clip == null) return;
			playing = true;
			startedAt = Time.realtimeSinceStartup + delay / 44100f;
			if (Started != null) Started(this);
		}

		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
	}

	public class AnimationClip : Object
	{
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; private set; }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		float playingUntil = -1f;

		public AnimationClip clip;

		public void AddClip(AnimationClip newClip, string newName)
		{
			clips[newName] = newClip;
			if (clip == null) clip = newClip;
		}

		public AnimationClip GetClip(string clipName)
		{
			AnimationClip found;
			return clips.TryGetValue(clipName, out found) ? found : null;
		}

		public bool Play()
		{
			if (clip == null) return false;
			playingUntil = Time.time + clip.length;
			return true;
		}

		public bool isPlaying { get { return Time.time < playingUntil; } }
	}
}
