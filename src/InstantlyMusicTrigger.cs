using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs once when the level loads, so the new songs start with the level, at the volume currently
/// set in AudioManager.maxMusicVolume.
/// </summary>
public class InstantlyMusicTrigger : MonoBehaviour {

    public List<AudioClip> songs;

    void Start () {
        //Bij het opstarten van het level wordt de bachtegrung muziek gewisseld naar wat in de InspectorTab is ingesteld.
        //De maximale muziek volume hangt af van de huidige ingestelde volume waarde.
		Camera.main.GetComponent<MoveCamera>().ChangeBackgroundMusic(songs, AudioManager.maxMusicVolume);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
