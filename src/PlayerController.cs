using UnityEngine;

/// <summary>
/// The player; a cutscene locks its input.
/// </summary>
public class PlayerController : SingletonScript<PlayerController> {
	public bool inputLocked;
}
