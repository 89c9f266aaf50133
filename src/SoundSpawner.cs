/*
 * Singleton that plays VariableSound assets through AudioSources it creates itself. A source is
 * reused once it has stopped playing, and a new one is spawned when all are busy. Each play takes
 * a random clip, pitch and volume from the asset, routes it to effectsGroup and applies the
 * asset's 3D range and rolloff when it asks for 3D.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SoundSpawner : GameObjectSingleton<SoundSpawner>
{
    [SerializeField]
    private AudioMixerGroup effectsGroup;

    private const float defaultVolumeOverride = 1f;

    private readonly List<AudioSource> audioSources = new List<AudioSource>();

    protected override bool dontDestroyOnLoad
    {
        get
        {
            return false;
        }
    }

    public AudioSource PlaySound(VariableSound clip)
    {
        // Plays at the world origin, which matters only for 3D sounds.
        return this.PlaySound(clip, Vector3.zero, 1f);
    }

    public AudioSource PlaySound(VariableSound clip, Vector3 pos)
    {
        return this.PlaySound(clip, pos, 1f);
    }

    public AudioSource PlaySound(VariableSound clip, Vector3 pos, float volumeOverride)
    {
        var source = getFreeAudioSource();

        var randomSound = clip.GetNewSound();

        source.clip = randomSound.clip;
        // The override scales the random volume, e.g. 0.9 * 0.5 = 0.45.
        source.volume = randomSound.volume * volumeOverride;
        source.pitch = randomSound.pitch;
        source.outputAudioMixerGroup = effectsGroup;

        if (clip.PlayIn3D)
        {
            source.spatialBlend = 1f;
            source.rolloffMode = clip.RolloffMode;
            source.maxDistance = clip.MaximumRange;
            source.minDistance = clip.MinimumRange;
        }
        else
        {
            source.spatialBlend = 0f;
        }

        source.Play();

        source.transform.position = pos;

        return source;
    }

    private AudioSource getFreeAudioSource()
    {
        // The first idle source in list order wins. The list only grows, and spawned sources are
        // never removed.
        foreach (var audioSource in this.audioSources)
        {
            if (!audioSource.isPlaying)
            {
                return audioSource;
            }
        }

        return this.spawnAudioSource();
    }

    private AudioSource spawnAudioSource()
    {
        var newSourceObj = new GameObject("Spawned Audio Source");
        var newSource = newSourceObj.AddComponent<AudioSource>();
        // playOnAwake is off so a new source stays silent until configured, and a Doppler level of
        // 0 stops motion from shifting pitch.
        newSource.playOnAwake = false;
        newSource.dopplerLevel = 0f;
        this.audioSources.Add(newSource);
        return newSource;
    }
}
