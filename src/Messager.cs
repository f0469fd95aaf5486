using UnityEngine;

/// <summary>
/// Shows one message across the top of the screen until it is dismissed.
/// </summary>
public class Messager : SingletonScript<Messager> {
	string message;
	float hideTime;

	public static void Message (string text) {
		i.message = text;
		i.hideTime = float.MaxValue;
	}

	public static void Dismiss (float seconds) {
		i.hideTime = Time.time + seconds;
	}

	void OnGUI () {
		if(message != null && Time.time < hideTime)
			GUIx.LabelShadow(new Rect(0, 20, Screen.width, 40), message, "message");
	}
}
