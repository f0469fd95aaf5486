using UnityEngine;

/// <summary>
/// Asks whether to delete all saved data: Yes deletes it, and either answer returns.
/// </summary>
public class AreYouSureDelegate : MainMenuDelegate {
	/// <summary>
	/// Every rect is in an 800x600 layout that is scaled to the screen height and centred.
	/// </summary>
	private Rect group = new Rect(0, 0, 800, 600);
	private Rect questionRect = new Rect(0, 200, 800, 60);
	private Rect yesRect = new Rect(200, 300, 150, 65);
	private Rect noRect = new Rect(450, 300, 150, 65);

	public override void RenderGUI (Rect clipRect) {
		ScaleGUIToHeight();
		GUI.BeginGroup(CenterRect(group));
		GUIx.LabelShadow(questionRect, Localize.Get("Delete all saved data?"), "levelCompleteTitle");
		if(GUIx.ButtonShadow(yesRect, Localize.Get("Yes"), "nextButton")) {
			// This clears level records too: the options test sees a saved song gone after Yes.
			PlayerPrefs.DeleteAll();
			SingletonScript<MainMenu>.i.ReturnToPreviousDelegate();
		}
		if(GUIx.ButtonShadow(noRect, Localize.Get("No"), "backButton"))
			SingletonScript<MainMenu>.i.ReturnToPreviousDelegate();
		GUI.EndGroup();
	}
}
