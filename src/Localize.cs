/// <summary>
/// The game's texts are written in English, the one language it ships, so each text is its own key.
/// </summary>
public static class Localize {
	public static string Get (string text) {
		return text;
	}
}
