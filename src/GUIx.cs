using UnityEngine;

/// <summary>
/// GUI calls that draw their text with a shadow: once offset, then on top.
/// </summary>
public static class GUIx {
	static void Shadow (Rect rect, string text, string style) {
		GUI.Label(new Rect(rect.x + 2, rect.y + 2, rect.width, rect.height), text, style);
	}

	public static void LabelShadow (Rect rect, string text, string style) {
		Shadow(rect, text, style);
		GUI.Label(rect, text, style);
	}

	public static bool ButtonShadow (Rect rect, string text, string style) {
		Shadow(rect, text, style);
		return GUI.Button(rect, text, style);
	}
}
