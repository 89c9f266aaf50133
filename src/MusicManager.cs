/*
 * Picks MusicPlayer playlists and ties the volume to RAGameManager waves: full musicVolume when a
 * wave starts and half when one is won. Setting BossMusicPlaying switches between the boss and
 * normal playlists. Start begins with normal music at the lowered volume.
 */
using System.Linq;
using PS;
using ZENRIVAN.Sound;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
    private RAGameManager gameManager;

    [SerializeField]
    private AudioClip[] gamePlayNormalMusic;

    [SerializeField]
    private AudioClip[] bossMusic;

    [SerializeField]
    private AudioClip[] tutorialMusic;

    private bool bossMusicPlaying;

    [SerializeField]
    private float musicVolume = 0.2f;

	public bool BossMusicPlaying
	{
		get
		{
			return this.bossMusicPlaying;
		}
		set
		{
			this.bossMusicPlaying = value;
			if (this.bossMusicPlaying)
			{
				this.playMusicFromArray(this.bossMusic);
			}
			else
			{
				// Turning boss music off always restarts the normal playlist at full volume.
				this.PlayRoundNormalMusic(0);
			}
		}
	}

	private void Start()
    {
        this.gameManager = FindObjectOfType<RAGameManager>();
        this.PlayRoundNormalMusic(0);
        // Called after PlayRoundNormalMusic, which sets full volume, so play begins at half.
        this.LowerVolume(0);
        this.gameManager.WaveStarted += this.NormalVolume;
        this.gameManager.WaveWon += this.LowerVolume;
    }

    private void OnDestroy()
    {
        if (this.gameManager != null)
        {
            this.gameManager.WaveStarted -= this.NormalVolume;
            this.gameManager.WaveWon -= this.LowerVolume;
        }
    }

    public void PlayTutorialMusic()
    {
        MusicPlayer.Instance.GlobalVolume = this.musicVolume;
        this.playMusicFromArray(this.tutorialMusic);
    }

    /// <summary>
    /// The wave argument is not read.
    /// </summary>
    public void PlayRoundNormalMusic(int wave)
    {
        MusicPlayer.Instance.GlobalVolume = this.musicVolume;
        this.playMusicFromArray(this.gamePlayNormalMusic);
    }

    private void LowerVolume(int wave)
    {
        MusicPlayer.Instance.GlobalVolume = this.musicVolume * 0.5f;
    }

    private void NormalVolume(int wave)
    {
        MusicPlayer.Instance.GlobalVolume = this.musicVolume;
    }

    public void playMusicFromArray(AudioClip[] possibleMusic)
    {
        // Converts the array to a list for SetPlaylist.
        MusicPlayer.Instance.SetPlaylist(possibleMusic.ToList(), true);
    }
}
