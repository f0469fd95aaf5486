using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one song a level and plays them on its AudioSource; the track listing holds the songs
/// whose level's music was got.
/// </summary>
public class MusicManager : SingletonScript<MusicManager> {
	public string[] levels;
	public AudioClip[] songs;
	public List<AudioClip> trackListing = new List<AudioClip>();

	public void UpdateTrackListing () {
		trackListing.Clear();
		for(int l = 0; l < levels.Length; l++)
			if(PersistantData.MusicForLevel(levels[l]))
				trackListing.Add(songs[l]);
	}

	public void PlaySongFromCollectableForThisLevel () {
		audio.clip = songs[Array.IndexOf(levels, Application.loadedLevelName)];
		audio.Play();
	}
}
