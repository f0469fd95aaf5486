using UnityEngine;

/// <summary>
/// Records what the player has earned in the loaded level.
/// </summary>
public class LevelCompleteManager : SingletonScript<LevelCompleteManager> {
	public void GotCollectable () {
		PersistantData.SetJustMusicForLevel(Application.loadedLevelName, true);
	}
}
