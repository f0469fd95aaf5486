/*
 * Plays a transform's Animation as a cutscene. While it runs, the main camera and its audio
 * listener are switched to the target's own (where it has them), player input is locked and the
 * game clock is paused. EndCutscene reverses each of these steps. It runs either from the timed
 * Invoke at the clip's length or on any key press, unless blockClickToSkip is set.
 */
using UnityEngine;

public class CutsceneManager : SingletonScript<CutsceneManager> {
	/// <summary>
	/// When true at Start, no opening cutscene plays; StartAnimation sets it back to false.
	/// </summary>
	public bool skip = false;
	public Transform[] targetsWithAnimations;

	/// <summary>
	/// The transform of the most recently started cutscene. EndCutscene reads it, so StartAnimation
	/// must have run before it.
	/// </summary>
	Transform target;
	bool playing = false;
	public bool blockClickToSkip = false;

	public bool isPlaying() {
		return playing;
	}

	void Start () {
		if(!skip)
			PlayCutscene(0);
	}

	public void PlayCutscene(int i) {
		// An index past the end, or a null entry, just plays nothing.
		if(i >= targetsWithAnimations.Length)
			return;
		if(targetsWithAnimations[i] != null)
			StartAnimation(targetsWithAnimations[i]);
	}

	public void StartAnimation(Transform trans) {
		target = trans;
		Animation anim = trans.gameObject.animation;
		if(anim == null) {
			Debug.LogError("You were missing an animation on one of the cutscene items you put in there.");
			return;
		}
		anim.Play();
		// EndCutscene runs after the clip length unless a skip ended it first and cancelled this.
		Invoke("EndCutscene", anim.clip.length);
		if(target.gameObject.camera != null) {
			CameraController.i.camera.enabled = false;
			target.gameObject.camera.enabled = true;
		}
		
		AudioListener listen = target.gameObject.GetComponent<AudioListener>();
		if(listen != null)
			listen.enabled = true;
		
		AudioListener listen2 = CameraController.i.gameObject.GetComponent<AudioListener>();
		if(listen2 != null)
			listen2.enabled = false;
		
		skip = false;
		playing = true;
		PlayerController.i.inputLocked = true;
		GameManager.i.clockPaused = true;
	}

	// Update is called once per frame
	void Update () {
		// Any key pressed during playback ends the cutscene early, and EndCutscene cancels the
		// pending timed call.
		if(Input.anyKeyDown && playing && !blockClickToSkip)
			EndCutscene();
	}

	public void EndCutscene() {
		CancelInvoke("EndCutscene");
		playing = false;
		if(target.gameObject.camera != null) {
			target.gameObject.camera.enabled = false;
			// Re-activates the camera controller's game object as well as re-enabling its camera.
			CameraController.i.gameObject.active = true;
			CameraController.i.camera.enabled = true;
		}
		
		AudioListener listen = target.gameObject.GetComponent<AudioListener>();
		if(listen != null)
			listen.enabled = false;
		
		AudioListener listen2 = CameraController.i.gameObject.GetComponent<AudioListener>();
		if(listen2 != null)
			listen2.enabled = true;
		
		PlayerController.i.inputLocked = false;
		GameManager.i.clockPaused = false;
	}
}
