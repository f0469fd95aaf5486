using UnityEngine;

/// <summary>
/// The Bonus Music Player: the track listing with the song that is playing marked, and Done.
/// </summary>
public class Mp3PlayerDelegate : MainMenuDelegate {
	private Rect group = new Rect(0, 0, 800, 600);
	private Rect titleRect = new Rect(0, -15, 800, 100);
	/// <summary>
	/// Spans (605,495) to (733,560); the tests' click at (610,500) lands on it.
	/// </summary>
	private Rect doneButton = new Rect(605, 510-15, 128, 65);

	public override void RenderGUI (Rect clipRect) {
		ScaleGUIToHeight();
		GUI.BeginGroup(CenterRect(group));
		GUIx.LabelShadow(titleRect, Localize.Get("Bonus Music Player"), "levelCompleteTitle");
		AudioSource player = SingletonScript<MusicManager>.i.audio;
		for(int t = 0; t < SingletonScript<MusicManager>.i.trackListing.Count; t++) {
			AudioClip song = SingletonScript<MusicManager>.i.trackListing[t];
			// A clip that is loaded but stopped gets no mark.
			string mark = (song == player.clip && player.isPlaying) ? "> " : "";
			// Rows sit 40 apart from y=120, so the second track starts at y=160.
			GUIx.LabelShadow(new Rect(120, 120 + t * 40, 560, 40), mark + song.name, "creditsText");
		}
		if(GUIx.ButtonShadow(doneButton, Localize.Get("Done"), "nextButton")) {
			// Done still returns when no click sound is set.
			if ( buttonClick != null )
				buttonClick.Play();
			SingletonScript<MainMenu>.i.ReturnToPreviousDelegate();
		}
		GUI.EndGroup();
	}
}
