// Stand-in for the Unity engine's assets and built-in components: sounds and animations are printed, not
// played; textures, sprites and fonts are blank placeholders.
namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }
	public class Font : Object { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pan;
		public bool loop, isPlaying;

		void say(string what) { if (alive) Engine.say("sound: " + gameObject.name + " " + what); }

		public void Play() { isPlaying = true; say("plays " + clip.name + (loop ? " (loop)" : "")); }
		public void Stop() { isPlaying = false; say("stops"); }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		/// <summary>
		/// This stub ignores volumeScale, unlike Unity, which scales the one-shot's volume by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { say("plays " + clip.name); }
	}

	public class Animator : Behaviour
	{
		void say(string what) { if (alive) Engine.say("animation: " + gameObject.name + " " + what); }

		public void SetBool(string name, bool value) { say(name + " = " + value); }
		public void Play(string stateName) { say("plays " + stateName); }
		/// <summary>
		/// This stub drops the layer argument; Unity plays the state on that layer.
		/// </summary>
		public void Play(string stateName, int layer) { Play(stateName); }
		public void StopPlayback() { say("stops"); }
	}

	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}
}
