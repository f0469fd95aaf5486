using UnityEngine;

/// <summary>
/// One screen of the menu, laid out 600 high and drawn by MainMenu.
/// </summary>
public abstract class MainMenuDelegate : MonoBehaviour {
	public AudioSource buttonClick;

	public abstract void RenderGUI (Rect clipRect);

	public void ScaleGUIToHeight () {
		float scale = Screen.height / 600f;
		GUI.matrix = Matrix4x4.Scale(new Vector3(scale, scale, 1));
	}

	public Rect CenterRect (Rect rect) {
		float width = Screen.width * 600f / Screen.height;
		return new Rect((width - rect.width) / 2, (600 - rect.height) / 2, rect.width, rect.height);
	}
}
