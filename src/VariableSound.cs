/*
 * A ScriptableObject asset that describes a sound with variation. GetNewSound picks a random clip
 * and a pitch and volume within the configured ranges, and returns them as a RandomizedSound. The
 * 3D flag, ranges and rolloff are read by SoundSpawner when it sets up an AudioSource.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public struct RandomizedSound
{
    /// <summary>
    /// Fields are readonly, so a RandomizedSound cannot change after construction.
    /// </summary>
    public readonly AudioClip clip;
    public readonly float pitch;
    public readonly float volume;

    public RandomizedSound(AudioClip clip, float pitch, float volume)
    {
        this.clip = clip;
        this.pitch = pitch;
        this.volume = volume;
    }
}

[CreateAssetMenu(fileName = "Data", menuName = "VariableSound", order = 3)]
public class VariableSound : ScriptableObject
{
    [SerializeField]
    private AudioClip[] sourceClips;

    /// <summary>
    /// Range limits only the inspector slider; nothing checks that the minimum stays below the
    /// maximum.
    /// </summary>
    [Range(-3f, 3f)]
    [SerializeField]
    private float maximumPitch = 1.3f;

    [Range(0f, 1f)]
    [SerializeField]
    private float maximumVolume = 1f;

    [Range(-3f, 3f)]
    [SerializeField]
    private float minimumPitch = 0.7f;

    [Range(0f, 1f)]
    [SerializeField]
    private float minimumVolume = 0.8f;

    [SerializeField]
    private bool playIn3D = true;

    [SerializeField]
    private float minimumRange = 10f;
    [SerializeField]
    private float maximumRange = 25f;

    [SerializeField]
    private AudioRolloffMode rolloffMode = AudioRolloffMode.Linear;

    public bool PlayIn3D {
        get
        {
            return playIn3D;
        }
    }

    public float MinimumRange
    {
        get
        {
            return minimumRange;
        }
    }

    public float MaximumRange
    {
        get
        {
            return maximumRange;
        }
    }

    public AudioRolloffMode RolloffMode
    {
        get
        {
            return rolloffMode;
        }
    }

    public RandomizedSound GetNewSound()
    {
        // The integer Range excludes its upper bound, giving 0 to Length - 1. An empty array gives
        // index 0, and the access throws.
        int index = Random.Range(0, this.sourceClips.Length);
        AudioClip clip = this.sourceClips[index];

        // Float Range includes both ends: with the defaults, volume is 0.8–1 and pitch 0.7–1.3.
        float volume = Random.Range(this.minimumVolume, this.maximumVolume);
        float pitch = Random.Range(this.minimumPitch, this.maximumPitch);
        return new RandomizedSound(clip, pitch, volume);
    }
}
