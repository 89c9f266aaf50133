/*
 * Exercises the music player's pair of audio sources, wave-dependent music volume, playlists,
 * pooled sound spawning with 3D settings, crickets and thunder. Each test advances the host clock
 * and finds sources by the clip they are playing. Components whose fields need wiring are built
 * inactive and switched on afterwards, so they wake with their songs or settings already in place.
 */
using UnityEngine;
using Xunit;
using ZENRIVAN.Sound;

/// <summary>Job 22: music and sound.</summary>
public class MusicAndSoundTests : Part2Scene
{
	/// <summary>
	/// The player's sources are the AudioSources under its object. Index 0 holds the first song
	/// set, and index 1 takes the next song during a cross-fade.
	/// </summary>
	static AudioSource[] MusicSources => MusicPlayer.Instance.GetComponentsInChildren<AudioSource>();

	/// <summary>
	/// Returns any AudioSource in the scene that is playing the clip, or null if none is. The tests
	/// therefore never need references to sources they didn't create.
	/// </summary>
	static AudioSource Playing(AudioClip clip) =>
		System.Array.Find(Object.FindObjectsOfType<AudioSource>(), s => s.clip == clip && s.isPlaying);

	[Fact]
	public void GameMusicPlaysFullDuringAWaveAndAtHalfVolumeOtherwise()
	{
		AudioClip song = Clip("song", 60);
		var game = New<RAGameManager>("Game");
		game.RoundLengthInSeconds = 1;
		With(Off("Music", typeof(MusicManager)).GetComponent<MusicManager>(), "gamePlayNormalMusic", new[] { song }).gameObject.SetActive(true);
		Host.RunFor(0.6f);
		AudioSource source = Playing(song);
		Assert.NotNull(source);
		// Outside a wave the song plays at 0.1, half of the 0.2 used during a wave.
		Assert.Equal(0.1f, source.volume, 3);

		game.StartNextWave();
		Host.Frame();
		Assert.Equal(0.2f, source.volume, 3);
		// With a 1 s round the wave has ended after 1 s, and the volume falls back to 0.1.
		Host.RunFor(1f);
		Assert.Equal(0.1f, source.volume, 3);
	}

	[Fact]
	public void ANewSongCrossFadesFromTheOtherSourceInHalfASecond()
	{
		AudioClip first = Clip("first", 60), second = Clip("second", 60);
		MusicPlayer.Instance.GlobalVolume = 1f;
		MusicPlayer.Instance.SetSong(first);
		Host.RunFor(0.6f);
		Assert.Same(first, MusicSources[0].clip);
		Assert.Equal(1f, MusicSources[0].volume, 3);

		// The fade lasts half a second. At 0.25 s both sources are near mid volume. By 0.55 s
		// source 0 is silent and source 1 is at GlobalVolume 1.
		MusicPlayer.Instance.SetSong(second);
		Host.RunFor(0.25f);
		Assert.True(MusicSources[1].isPlaying);
		Assert.Same(second, MusicSources[1].clip);
		Assert.InRange(MusicSources[0].volume, 0.3f, 0.7f);
		Assert.InRange(MusicSources[1].volume, 0.3f, 0.7f);
		Host.RunFor(0.3f);
		Assert.Equal(0f, MusicSources[0].volume, 3);
		Assert.Equal(1f, MusicSources[1].volume, 3);
	}

	[Fact]
	public void APlaylistMovesToItsNextSongAfterEachSongsLengthAndWraps()
	{
		AudioClip first = Clip("first", 2), second = Clip("second", 3);
		With(Off("Songs", typeof(SetSong)).GetComponent<SetSong>(), "songs", new System.Collections.Generic.List<AudioClip> { first, second })
			.gameObject.SetActive(true);
		// The 2 s first song is still alone at 1.9 s, and at 2.6 s the second has started. The
		// second's 3 s are over by 5.6 s, and the list wraps back to the first song on source 0.
		Host.RunFor(1.9f);
		Assert.NotNull(Playing(first));
		Assert.Null(Playing(second));
		Host.RunFor(0.7f);
		Assert.NotNull(Playing(second));
		Host.RunFor(3f);
		Assert.Same(first, MusicSources[0].clip);
		Assert.Equal(MusicPlayer.Instance.GlobalVolume, MusicSources[0].volume, 3);
	}

	[Fact]
	public void SoundsPlayOnFreeSourcesWithTheir3DSettingsAndReuseFinishedOnes()
	{
		AudioClip boom = Clip("boom", 1), click = Clip("click", 0.2f);
		VariableSound far = With(Sound(boom), "minimumRange", 2f, "maximumRange", 9f, "rolloffMode", AudioRolloffMode.Logarithmic);
		VariableSound flat = With(Sound(click), "playIn3D", false, "minimumVolume", 0.5f, "maximumVolume", 0.5f);
		// Both clips are still playing at once, so the spawner gives each its own source. The far
		// sound gets full 3D blend with its range and rolloff, and the flat one gets 2D at its
		// fixed 0.5 volume.
		With(New<PlayVariableSounds>("Sounds"), "SoundsToPlay", new[] { far, flat }).PlaySounds();

		AudioSource boomSource = Playing(boom), clickSource = Playing(click);
		Assert.NotSame(boomSource, clickSource);
		Assert.Equal(1f, boomSource.spatialBlend);
		Assert.Equal(AudioRolloffMode.Logarithmic, boomSource.rolloffMode);
		Assert.Equal(2f, boomSource.minDistance);
		Assert.Equal(9f, boomSource.maxDistance);
		Assert.Equal(0f, clickSource.spatialBlend);
		Assert.Equal(0.5f, clickSource.volume);

		// By 0.3 s the 0.2 s click has finished. The next sound reuses that finished source, moved
		// to the given position, instead of creating a third source.
		Host.RunFor(0.3f);
		Assert.Same(clickSource, SoundSpawner.Instance.PlaySound(far, new Vector3(3, 4, 0), 0.5f));
		Near(new Vector3(3, 4, 0), clickSource.transform.position);
		Assert.InRange(clickSource.volume, 0.4f, 0.5f);
		Assert.Equal(2, Object.FindObjectsOfType<AudioSource>().Length);
	}

	[Fact]
	public void CricketsChirpAtHalfVolumeOutsideWaves()
	{
		var game = New<RAGameManager>("Game");
		game.RoundLengthInSeconds = 1;
		var crickets = Make("Crickets", typeof(AudioSource), typeof(CricketSoundManager)).GetComponent<AudioSource>();
		crickets.clip = Clip("crickets", 10);
		crickets.loop = true;
		Host.Frame();
		Assert.True(crickets.isPlaying);
		// The crickets start on the first frame at 0.1 volume. StartNextWave stops them at once,
		// and they play again after the 1 s wave ends.
		Assert.Equal(0.1f, crickets.volume, 3);
		game.StartNextWave();
		Assert.False(crickets.isPlaying);
		Host.RunFor(1.1f);
		Assert.True(crickets.isPlaying);
	}

	[Fact]
	public void ThunderFlashesWithItsSoundAndFadesAtItsSpeed()
	{
		AudioClip thunder = Clip("thunder", 1);
		GameObject sky = Off("Thunderstorm", typeof(SpriteRenderer), typeof(Gewitter));
		sky.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		// Equal minTime and maxTime of 2 pin the flash at 2 s: no thunder at 1.9 s, then sound and
		// a near-opaque flash at 2.1 s. At fade speed 2 the alpha reaches 0 within the next 0.5 s.
		With(sky.GetComponent<Gewitter>(), "minTime", 2f, "maxTime", 2f, "flashFadeSpeed", 2f, "thunderSound", Sound(thunder));
		sky.SetActive(true);
		Host.RunFor(1.9f);
		Assert.Null(Playing(thunder));
		Host.RunFor(0.2f);
		Assert.NotNull(Playing(thunder));
		Assert.InRange(sky.GetComponent<SpriteRenderer>().color.a, 0.7f, 1f);
		Host.RunFor(0.5f);
		Assert.True(sky.GetComponent<SpriteRenderer>().color.a <= 0f);
	}
}
