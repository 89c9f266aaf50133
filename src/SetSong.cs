/*
 * On start, gives the configured songs to MusicPlayer as its playlist, doing nothing when the list
 * is null or empty.
 */
using ZENRIVAN.Sound;
using System.Collections.Generic;
using UnityEngine;

public class SetSong : MonoBehaviour
{

    [SerializeField]
    private List<AudioClip> songs;

    private void Start()
    {
        if (songs == null)
        {
            return;
        }
        if (songs.Count == 0)
        {
            return;
        }
        MusicPlayer.Instance.SetPlaylist(songs, false);
    }

}
