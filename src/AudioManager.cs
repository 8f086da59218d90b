using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound effects and the background playlist. The volumes are the ones the options menu
/// saves, 1 where never saved, read anew each time.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static float soundVolume
    {
        get { return PlayerPrefs.HasKey("soundVolume") ? PlayerPrefs.GetFloat("soundVolume") : 1f; }
    }
    public static float maxMusicVolume
    {
        get { return PlayerPrefs.HasKey("musicVolume") ? PlayerPrefs.GetFloat("musicVolume") : 1f; }
    }

    // The playlist PlayMusic is playing
    private AudioSource musicSource;
    private List<AudioClip> musicPlaylist;
    private float musicPlaylistVolume;
    private int songIndex;

    /// <summary>
    /// Plays clip on source at volume. A call for the clip the source is still playing starts it
    /// again only once it has played restartAfter seconds, so callers can ask every frame.
    /// </summary>
    public void PlaySoundEffect(AudioSource source, AudioClip clip, float volume, float restartAfter)
    {
        if (source.isPlaying && source.clip == clip && source.time < restartAfter)
        {
            return;
        }
        source.clip = clip;
        source.volume = volume;
        source.Play();
    }

    /// <summary>
    /// Plays the songs in order on source, each after the one before has played its length, and
    /// from the first again after the last. A new call starts over with its own list.
    /// </summary>
    public void PlayMusic(AudioSource source, List<AudioClip> musicList, float musicVolume)
    {
        CancelInvoke("PlayNextSong");
        musicSource = source;
        musicPlaylist = musicList;
        musicPlaylistVolume = musicVolume;
        songIndex = 0;
        PlaySong();
    }

    private void PlaySong()
    {
        if (musicPlaylist.Count == 0)
        {
            return;
        }
        AudioClip song = musicPlaylist[songIndex];
        musicSource.clip = song;
        musicSource.volume = musicPlaylistVolume;
        musicSource.Play();
        Invoke("PlayNextSong", song.length);
    }

    private void PlayNextSong()
    {
        songIndex = (songIndex + 1) % musicPlaylist.Count;
        PlaySong();
    }
}
