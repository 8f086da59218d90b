using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlaylistManager : MonoBehaviour
{
    /// <summary>
    /// A struct held in a field, so its lists are changed through playlistinfo directly; copying
    /// the struct copies the list references, not the lists.
    /// </summary>
    public struct PlaylistInfo
    {
        public List<AudioClip> musiclist;
        public List<AudioClip> musiclistOriginal;
        public List<AudioClip> musiclistCave;
        public List<float> musiclengthlist;
        public List<float> songlengthlistOriginal;
        public List<float> songlengthlistCave;
        public bool IsPlayListOriginal;
        public bool IsPlayListCave;
    };
    public AudioClip sound0;
    public AudioClip sound1;
    public AudioClip sound2;

    public AudioClip sound0cave;
    public AudioClip sound1cave;
    public AudioClip sound2cave;

    public GameObject caveEntranceAudioChanger;
    public PlaylistInfo playlistinfo;

    [HideInInspector]
    /* Get current length of every song in current playlist */
    public List<float> MusicInit(List<AudioClip> musicList)
    {
        /* Calculate length of all songs in current playlist */
        // A new list on each call, so each playlist keeps the lengths of its own songs.
        playlistinfo.musiclengthlist = new List<float>();
        for (int i=0; i < musicList.Count; i++)
        {
            playlistinfo.musiclengthlist.Add(musicList[i].length);
        }
        return playlistinfo.musiclengthlist;
    }

    public void PlayListInit()
    {
        // Every list is recreated on each call, so calling this again resets the playlists instead
        // of adding to them.
        playlistinfo.musiclist = new List<AudioClip>();
        playlistinfo.musiclistOriginal = new List<AudioClip>();
        playlistinfo.musiclistCave = new List<AudioClip>();
        playlistinfo.musiclengthlist = new List<float>();
        // Insertion order sets the track index: sound0 is index 0, sound0cave is index 0 of the
        // cave list.
        playlistinfo.musiclistOriginal.Add(sound0);
        playlistinfo.musiclistOriginal.Add(sound1);
        playlistinfo.musiclistOriginal.Add(sound2);
        playlistinfo.musiclistCave.Add(sound0cave);
        playlistinfo.musiclistCave.Add(sound1cave);
        playlistinfo.musiclistCave.Add(sound2cave);
        /* Get the lengths of all the songs in calculation (seconds) */
        playlistinfo.songlengthlistOriginal = MusicInit(playlistinfo.musiclistOriginal);
        playlistinfo.songlengthlistCave = MusicInit(playlistinfo.musiclistCave);
    }
}
