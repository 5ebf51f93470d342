// Stand-in for the Unity engine: sprites and clips are names only, with no pixels or samples; a sprite
// renderer holds a sprite, and an audio source writes what it plays to the log.
namespace UnityEngine {
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		private bool m_isPlaying;

		public void Play() {
			m_isPlaying = true;
			Player.Log("music " + clip.name);
		}

		public void Stop() {
			if (m_isPlaying) { Player.Log("music stop " + clip.name); }
			m_isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) {
			Player.Log("sound " + clip.name);
		}
	}
}
