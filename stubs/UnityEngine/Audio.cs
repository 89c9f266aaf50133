// Stand-in for UnityEngine (Unity engine): audio - AudioClip, AudioSource, AudioRolloffMode and
// UnityEngine.Audio.AudioMixerGroup. Nothing is heard; a source plays for its clip's length in real time
// (Time.realtimeSinceStartup, as Unity's audio ignores the time scale). Make a clip with
// AudioClip.Create(name, lengthSamples, channels, frequency, stream), e.g. 44100 samples at 44100 Hz = 1 s.
using UnityEngine.Audio;

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}
}

namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }


		public int frequency { get; private set; }

		public float length => samples / (float)frequency;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;
		float startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float dopplerLevel { get; set; } = 1f;
		public AudioRolloffMode rolloffMode { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		// Seconds into the clip, moved on by the pitch.
		float position => startTime + (Time.realtimeSinceStartup - startedAt) * Mathf.Abs(pitch);

		public bool isPlaying => playing && clip != null && (loop || position < clip.length);

		public float time
		{
			get { return !isPlaying ? startTime : loop ? position % clip.length : position; }
			set
			{
				startTime = value;
				startedAt = Time.realtimeSinceStartup;
			}
		}

		void OnEnable() { if (playOnAwake && clip != null) Play(); }

		void OnDisable() { playing = false; }

		// Plays from the set time; a replay or a play after the end starts over.
		public void Play()
		{
			if (playing) startTime = 0f;
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			playing = false;
			startTime = 0f;
		}
	}
}
