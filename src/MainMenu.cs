using UnityEngine;

/// <summary>
/// Draws the menu's current screen, and moves between its screens.
/// </summary>
public class MainMenu : SingletonScript<MainMenu> {
	public MainMenuDelegate currentDelegate;
	public MainMenuDelegate mp3PlayerDelegate;
	public MainMenuDelegate areYouSureDelegate;
	/// <summary>
	/// Only one step of history is kept.
	/// </summary>
	MainMenuDelegate previousDelegate;

	void OnGUI () {
		if(currentDelegate != null)
			currentDelegate.RenderGUI(new Rect(0, 0, Screen.width, Screen.height));
	}

	void LoadDelegate (MainMenuDelegate next) {
		previousDelegate = currentDelegate;
		currentDelegate = next;
	}

	public void LoadMp3Player () {
		LoadDelegate(mp3PlayerDelegate);
	}

	public void LoadAreYouSure () {
		LoadDelegate(areYouSureDelegate);
	}

	public void ReturnToPreviousDelegate () {
		// Returning twice in a row leaves currentDelegate null, and OnGUI then draws nothing.
		LoadDelegate(previousDelegate);
		previousDelegate = null;
	}

	public bool InGame () {
		return Application.loadedLevelName != ProgressManager.mainMenuLevel;
	}
}
