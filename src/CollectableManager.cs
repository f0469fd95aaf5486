/*
 * Shows a localized pickup message, tells the level-complete and music managers that the
 * collectable was taken, and records the pickup time. For timeToSwitchSongs seconds after that,
 * Update watches for Return or keypad Enter, which plays this level's collectable song and opens
 * the music player.
 */
using UnityEngine;

public class CollectableManager : SingletonScript<CollectableManager> {

	/// <summary>
	/// The pickup time, with 0 meaning no Enter window is open. For example, a pickup at 10 s with
	/// the default 4.5 s keeps the window open until 14.5 s.
	/// </summary>
	float lastPickup = 0;	
	public float timeToSwitchSongs = 4.5f;
	
	public void PickupSong (bool alreadyGotIt) {
		// display to user
		if(alreadyGotIt)
			Messager.Message(Localize.Get("You already had this song, but press enter to open the Bonus Music Player!"));
		else
			Messager.Message(Localize.Get("You got the song from this level! Press enter to open the Bonus Music Player!"));
		
		// The message is dismissed after the same span that the Enter window lasts.
		Messager.Dismiss(timeToSwitchSongs);
		
		SingletonScript<LevelCompleteManager>.i.GotCollectable();
		
		SingletonScript<MusicManager>.i.UpdateTrackListing();
		
		lastPickup = Time.time;
	}
	
	void Update () {
		if(lastPickup > 0 && Time.time < (lastPickup + timeToSwitchSongs)) {
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
				// Clearing this closes the window, so a single Enter opens the player only once.
				lastPickup = 0;
			
				SingletonScript<MusicManager>.i.PlaySongFromCollectableForThisLevel();
				SingletonScript<MainMenu>.i.LoadMp3Player();
			}
		}	
	}
}
