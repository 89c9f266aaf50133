/*
 * Plays music on two looping audio sources and cross-fades between them whenever the song changes.
 * SetSong and SetPlaylist replace the playlist only when it differs from the current one.
 * PlayCurrentSong then starts QueueUpSound, which alternates the two sources and fades the new one
 * in while the old one fades out. Only SetPlaylist starts WaitForNextSong, so a song set by
 * SetSong simply loops.
 */
using System.Collections;
using System.Collections.Generic;
using ZENRIVAN;
using UnityEngine;
using UnityEngine.Audio;

namespace ZENRIVAN.Sound
{
	public class MusicPlayer : GameObjectSingleton<MusicPlayer>
	{
		/// <summary>
		/// A reference type, so a running fade coroutine and Update read and write the same level,
		/// which ranges from 0 to 1.
		/// </summary>
		private class VolumeWrapper
		{
			public float volume;
		}

		private float globalVolume = 0.2f;

		private VolumeWrapper[] volumes;

		[SerializeField]
		private AudioMixerGroup musicGroup;

		[SerializeField]
		private List<AudioClip> currentPlaylist = new List<AudioClip>();

		private int currentPlaylistIndex;

		private AudioSource audioSource;

		private AudioSource[] sources;

		private Coroutine QueueingCoroutine;

		private Coroutine waitForNextSong;

		private bool isFirst = true;

		private const bool startEachSongAtRandomPoint = false;

		private const float fadeTime = 0.5f;

		public float GlobalVolume
		{
			get
			{
				return globalVolume;
			}
			set
			{
				globalVolume = value;
			}
		}

		public List<AudioClip> CurrentPlaylist => currentPlaylist;

		private void CreateAudioSources()
		{
			GameObject sourceObject1 = new GameObject("Audio Source 1");
			sourceObject1.transform.parent = base.transform;
			AudioSource source1 = sourceObject1.AddComponent<AudioSource>();
			source1.loop = true;
			source1.outputAudioMixerGroup = musicGroup;
			GameObject sourceObject2 = new GameObject("Audio Source 2");
			sourceObject2.transform.parent = base.transform;
			AudioSource source2 = sourceObject2.AddComponent<AudioSource>();
			source2.outputAudioMixerGroup = musicGroup;
			source2.loop = true;
			sources = GetComponentsInChildren<AudioSource>();
		}

		private void Awake()
		{
			CreateAudioSources();
			volumes = new VolumeWrapper[2];
			volumes[0] = new VolumeWrapper();
			volumes[1] = new VolumeWrapper();
		}

		private void Update()
		{
			if (sources != null)
			{
				// The effective volume is the fade level times globalVolume; a fully faded-in song
				// at the default 0.2 plays at 0.2.
				sources[0].volume = volumes[0].volume * globalVolume;
				sources[1].volume = volumes[1].volume * globalVolume;
			}
		}

		public void SetSong(AudioClip clip)
		{
			// Calling this again with the same clip as the sole entry leaves playback untouched
			// instead of restarting the fade.
			if (currentPlaylist.Count != 1 || currentPlaylist[0] != clip)
			{
				currentPlaylist.Clear();
				if (waitForNextSong != null)
				{
					StopCoroutine(waitForNextSong);
				}
				currentPlaylistIndex = 0;
				currentPlaylist.Add(clip);
				PlayCurrentSong();
			}
		}

		public void SetPlaylist(List<AudioClip> clips, bool randomFirst = false)
		{
			bool foundAll = true;
			// Order is ignored: the playlist is replaced only when some new clip is missing from
			// it or the two lists differ in length.
			foreach (AudioClip currentClip in clips)
			{
				if (!currentPlaylist.Contains(currentClip))
				{
					foundAll = false;
					break;
				}
			}
			if (!foundAll || clips.Count != currentPlaylist.Count)
			{
				currentPlaylist.Clear();
				// Stopping the old advance loop first keeps a single WaitForNextSong running once
				// it is restarted below.
				if (waitForNextSong != null)
				{
					StopCoroutine(waitForNextSong);
				}
				currentPlaylistIndex = (randomFirst ? Random.Range(0, clips.Count) : 0);
				currentPlaylist.AddRange(clips);
				PlayCurrentSong();
				waitForNextSong = StartCoroutine(WaitForNextSong());
			}
		}

		private void PlayCurrentSong()
		{
			if (QueueingCoroutine != null)
			{
				StopCoroutine(QueueingCoroutine);
			}
			QueueingCoroutine = StartCoroutine(QueueUpSound());
		}

		private IEnumerator QueueUpSound()
		{
			// When isFirst is true, the song plays on source 0 and source 1 fades out. Each call
			// flips isFirst, so the next song uses the other source.
			AudioSource sourceToPlayOn = ((!isFirst) ? sources[1] : sources[0]);
			VolumeWrapper volumeToIncrease = (isFirst ? volumes[0] : volumes[1]);
			VolumeWrapper volumeToDecrease = (isFirst ? volumes[1] : volumes[0]);
			// Waits until the incoming source's level has reached exactly 0, so a source still
			// fading out from an earlier switch is not restarted mid-fade.
			while (volumeToIncrease.volume != 0f)
			{
				yield return null;
			}
			sourceToPlayOn.clip = currentPlaylist[currentPlaylistIndex];
			sourceToPlayOn.time = 0f;
			sourceToPlayOn.Play();
			StartCoroutine(FadeLoopVolume(volumeToIncrease, 0f, 1f, fadeTime));
			// Fades out from the current level rather than from 1, so a switch during an
			// unfinished fade does not make the volume jump.
			StartCoroutine(FadeLoopVolume(volumeToDecrease, volumeToDecrease.volume, 0f, fadeTime));
			isFirst = !isFirst;
		}

		private IEnumerator FadeLoopVolume(VolumeWrapper source, float startVolume, float targetVolume, float duration)
		{
			// Real time keeps fades running when timeScale is 0. For example, halfway through a
			// 0.5 s fade from 0 to 1, the level is 0.5.
			float startTime = Time.realtimeSinceStartup;
			float elapsedTime = 0f;
			source.volume = startVolume;
			while (elapsedTime < duration)
			{
				source.volume = Mathf.Lerp(startVolume, targetVolume, elapsedTime / duration);
				elapsedTime = Time.realtimeSinceStartup - startTime;
				yield return null;
			}
			source.volume = targetVolume;
		}

		/// <summary>
		/// Advances currentPlaylistIndex after each clip's real-time length, wrapping to 0 past the
		/// end, and cross-fades to that song.
		/// </summary>
		private IEnumerator WaitForNextSong()
		{
			while (true)
			{
				float currentSongLength = currentPlaylist[currentPlaylistIndex].length;
				yield return new WaitForSecondsRealtime(currentSongLength);
				currentPlaylistIndex++;
				// With three clips, index 2 becomes 3, which is past the last index, so it wraps
				// to 0.
				if (currentPlaylistIndex > currentPlaylist.Count - 1)
				{
					currentPlaylistIndex = 0;
				}
				PlayCurrentSong();
			}
		}
	}
}
