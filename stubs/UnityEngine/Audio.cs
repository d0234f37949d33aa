// Stand-in for the Unity engine: audio clips and sources; nothing is heard. Not Unity's code; just enough for the scripts to run.
namespace UnityEngine {

	public class AudioClip : Object {
		public float length { get; private set; }

		// A blank clip of lengthSamples / frequency seconds.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		double since;

		public void Play() {
			playing = true;
			since = EngineHost.now;
		}

		public void Stop() { playing = false; }
		public void Pause() { playing = false; }

		// Until Stop or Pause, or until a clip that does not loop has run its length in scaled time.
		public bool isPlaying {
			get { return playing && clip != null && (loop || EngineHost.now - since < clip.length - EngineHost.Eps); }
		}
	}
}
