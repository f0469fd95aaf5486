using UnityEngine;

/// <summary>
/// The player's settings that outlast a level, and the way back to the main menu.
/// </summary>
public class ProgressManager : SingletonScript<ProgressManager> {
	public const string mainMenuLevel = "MainMenu";
	public static bool holidayOverride;
	public bool nextMainMenuLoadsMap;

	public static bool isSoundOff {
		get { return AudioListener.volume == 0; }
		set { AudioListener.volume = value ? 0 : 1; }
	}

	public void ToMenu () {
		Application.LoadLevel(mainMenuLevel);
	}
}
