/*
 * Plays sounds through the SoundSpawner singleton, either every serialized sound in array order or
 * a single sound passed in.
 */
using UnityEngine;

public class PlayVariableSounds : MonoBehaviour
{
    [SerializeField]
    private VariableSound[] SoundsToPlay;


    public void PlaySounds()
    {
        foreach (var item in this.SoundsToPlay)
        {
            GameObjectSingleton<SoundSpawner>.Instance.PlaySound(item);
        }
    }

    public void PlaySound(VariableSound sound)
    {
        GameObjectSingleton<SoundSpawner>.Instance.PlaySound(sound);
    }
}
