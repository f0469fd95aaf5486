/*
 * Draws the options screen with the immediate-mode GUI, once per RenderGUI call. It fades the
 * whole screen, then draws a centered 800x600 layout with toggles for full screen, sound and the
 * holiday override, a reset button, and Done/Menu buttons. Which buttons appear depends on whether
 * a game is in progress. Full-screen and sound changes take effect at once and are reported to the
 * event logger, while the holiday toggle is written back every frame without an event.
 */
using UnityEngine;
 
public class OptionsDelegate : MainMenuDelegate {
	public GUISkin skin;
	/// <summary>
	/// The design-space layout area. After ScaleGUIToHeight, CenterRect centers it, and every other
	/// rect here is measured in this space.
	/// </summary>
	private Rect group = new Rect(0,0, 800, 600);
	public Texture mainBackground;
	/// <summary>
	/// A nested group. The labels, toggles and reset button drawn inside it are relative to its
	/// top-left corner (82,85), so fullScreenToggle at (80,140) lands at (162,225) in the outer
	/// group.
	/// </summary>
	private Rect mainBackgroundRect = new Rect(82,100-15, 716, 480);
	private Rect topShelfRect = new Rect(0,0-15,  800, 100);
	/// <summary>
	/// Offsets added to each toggle's position for its ON/OFF labels. With fullScreenToggle at
	/// (80,140), ON sits at (200,130) and OFF at (260,130).
	/// </summary>
	private Rect onRect = new Rect(120, -10, 40, 40);
	private Rect offRect = new Rect(180, -10, 40, 40);

	/// <summary>
	/// playButton and menuButton are drawn only during a game, and playButton2 only outside one;
	/// menuButton and playButton2 share the same spot.
	/// </summary>
	private Rect playButton = new Rect(45,510-15,99,59);
	private Rect playButton2 = new Rect(605,510-15,128,65);
	private Rect menuButton = new Rect(605, 510-15, 128, 65);
	
	private Rect fullScreenText = new Rect(200,140, 280, 40);
	private Rect soundText = new Rect(200,180, 280, 40);
	private Rect holidayText = new Rect(200,220, 280, 40);
	private Rect fullScreenToggle = new Rect(80,140, 100, 30);
	private Rect soundToggle = new Rect(80,180, 100, 30);
	private Rect holidayToggle = new Rect(80,220, 100, 30);

	private Rect resetRect = new Rect(200,270, 300, 65);
	
	private string labelStyle = "creditsText";
	
	/// <summary>
	/// A copy of Screen.fullScreen taken in Awake. The toggle draws from this copy, and a toggle
	/// result that differs from it marks a click.
	/// </summary>
	private bool fullScreen;

	public void Awake () {
		fullScreen = Screen.fullScreen;
	}

	public override void RenderGUI(Rect clipRect) {
		GUI.skin = skin;
		
		// reset it to identity
		Matrix4x4 oldM = GUI.matrix;
		// Drawing with the identity matrix lets the fade cover the whole screen in raw pixels. The
		// old matrix is restored before scaling is applied.
		GUI.matrix = Matrix4x4.identity;

		// fade the background
		Rect whole = new Rect(0,0,Screen.width,Screen.height);
		GUI.Box(whole, "", "blackFade");
		
		GUI.matrix = oldM;
		
		ScaleGUIToHeight();
		
		GUI.BeginGroup(CenterRect(group));
		
			GUIx.LabelShadow(topShelfRect, Localize.Get("Options"), "levelCompleteTitle");
			GUI.BeginGroup(mainBackgroundRect, mainBackground);
		
			GUIx.LabelShadow(fullScreenText, Localize.Get("Fullscreen"), labelStyle);
			GUIx.LabelShadow(soundText, Localize.Get("Sound"), labelStyle);
			GUIx.LabelShadow(holidayText, Localize.Get("Holiday"), labelStyle);
		
			bool newValue = GUI.Toggle(fullScreenToggle, fullScreen, "", "toggleButton");
			Rect onView = new Rect(onRect.x + fullScreenToggle.x,
									onRect.y + fullScreenToggle.y,
									onRect.width, onRect.height);
			GUIx.LabelShadow(onView, Localize.Get("ON"), "on");
		
			Rect offView = new Rect(offRect.x + fullScreenToggle.x,
									offRect.y + fullScreenToggle.y,
									offRect.width, offRect.height);
			GUIx.LabelShadow(offView, Localize.Get("OFF"), "off");
			
			// Screen.fullScreen is set, and the event sent, only on the frame the toggle changes,
			// not every frame.
			if(fullScreen != newValue) {
				Debug.Log("Full screen changed to: " + newValue);
				fullScreen = newValue;
				Screen.fullScreen = fullScreen;
				if ( fullScreen )
					SingletonScript<CyteraWebEventLogger>.i.SendEvent(CyteraWebEventLogger.E_TOOLS_FULLSCREEN_ON);
				else
					SingletonScript<CyteraWebEventLogger>.i.SendEvent(CyteraWebEventLogger.E_TOOLS_FULLSCREEN_OFF);
			}
		
			if(GUIx.ButtonShadow(resetRect, Localize.Get("Reset All Data"), "reset")) {
				// This only opens the confirmation screen, and the reset event is logged at that
				// point, before any answer is given.
				SingletonScript<MainMenu>.i.LoadAreYouSure();
				SingletonScript<CyteraWebEventLogger>.i.SendEvent(CyteraWebEventLogger.E_TOOLS_RESET);
			}
		
			bool oldValue = ProgressManager.isSoundOff;
			// The toggle shows "sound on", so its value is inverted into isSoundOff. Each change
			// sends E_MUTE and then either the sound-off or the sound-on event.
			ProgressManager.isSoundOff = !GUI.Toggle(soundToggle, !ProgressManager.isSoundOff, "", "toggleButton");
			if ( oldValue != ProgressManager.isSoundOff ) {		
				SingletonScript<CyteraWebEventLogger>.i.SendEvent(CyteraWebEventLogger.E_MUTE);
				if ( ProgressManager.isSoundOff )
					SingletonScript<CyteraWebEventLogger>.i.SendEvent(CyteraWebEventLogger.E_TOOLS_SOUND_OFF);
				else
					SingletonScript<CyteraWebEventLogger>.i.SendEvent(CyteraWebEventLogger.E_TOOLS_SOUND_ON);
			}
			Rect onView2 = new Rect(onRect.x + soundToggle.x,
									onRect.y + soundToggle.y,
									onRect.width, onRect.height);
			GUIx.LabelShadow(onView2, Localize.Get("ON"), "on");
		
			Rect offView2 = new Rect(offRect.x + soundToggle.x,
									offRect.y + soundToggle.y,
									offRect.width, offRect.height);
			GUIx.LabelShadow(offView2, Localize.Get("OFF"), "off");

			ProgressManager.holidayOverride = GUI.Toggle(holidayToggle, ProgressManager.holidayOverride, "", "toggleButton");

			Rect onView3 = new Rect(onRect.x + holidayToggle.x,
									onRect.y + holidayToggle.y,
									onRect.width, onRect.height);
			GUIx.LabelShadow(onView3, Localize.Get("ON"), "on");
		
			Rect offView3 = new Rect(offRect.x + holidayToggle.x,
									offRect.y + holidayToggle.y,
									offRect.width, offRect.height);
			GUIx.LabelShadow(offView3, Localize.Get("OFF"), "off");
			
			// Closes the background group, so the Done and Menu buttons below use the outer
			// group's coordinates.
			GUI.EndGroup();
			
		if(SingletonScript<MainMenu>.i.InGame()) {
			if(GUIx.ButtonShadow(playButton, Localize.Get("Done"), "nextButton")) {
				if ( buttonClick != null )
					buttonClick.Play();
				SingletonScript<CyteraWebEventLogger>.i.SendEvent(CyteraWebEventLogger.E_TOOLS_CLOSED);
				SingletonScript<MainMenu>.i.ReturnToPreviousDelegate();
			}
		
			if(GUIx.ButtonShadow(menuButton, Localize.Get("Menu"), "backButton")) {
				if ( buttonClick != null )
					buttonClick.Play();
				SingletonScript<CyteraWebEventLogger>.i.SendEvent(CyteraWebEventLogger.E_TOOLS_CLOSED);
				// Set before ToMenu so that the next main-menu load goes to the map.
				SingletonScript<ProgressManager>.i.nextMainMenuLoadsMap = true;
				SingletonScript<ProgressManager>.i.ToMenu();
			}
		} else {
			if(GUIx.ButtonShadow(playButton2, Localize.Get("Done"), "nextButton")) {
				if ( buttonClick != null )
					buttonClick.Play();
	
				SingletonScript<MainMenu>.i.ReturnToPreviousDelegate();
			}
		}
		
		GUI.EndGroup();
	}
}
