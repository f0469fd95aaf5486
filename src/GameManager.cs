using UnityEngine;

/// <summary>
/// The level's game state; a cutscene pauses its clock.
/// </summary>
public class GameManager : SingletonScript<GameManager> {
	public bool clockPaused;
}
