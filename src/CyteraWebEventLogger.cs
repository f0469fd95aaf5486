/*
 * Sends named analytics events as HTTP GET query strings. Each event constant is a shared prefix
 * followed by a suffix, and SendEvent adds optional data, a fixed identifier and an optional debug
 * flag. Each send starts a coroutine that polls the request once per frame and only logs an error
 * or a timeout; callers get no result back. Start sends the start-game event, and other scripts,
 * such as the options menu, call SendEvent with these constants.
 */
using UnityEngine;
using System.Collections;

public class CyteraWebEventLogger : SingletonScript<CyteraWebEventLogger> {
	
	const int landVALTETIAProductIdentifier = 12;
	
	/// <summary>
	/// Put in front of every event constant below, so all event names share this start.
	/// </summary>
	const string prefix = "dcomlink_transportinators_game_";
	const string url = "http://events.example/log_event?";
	
	public const string E_START_GAME =								prefix+"start_game";
	public const string E_START_LEVEL =								prefix+"start_level";
	public const string E_END_LEVEL_WIN =							prefix+"end_level_win";
	public const string E_END_GAME_WIN =							prefix+"end_game_win";
	public const string E_PLAY =									prefix+"play";
	public const string E_SKIP_STORY = 								prefix+"story_begin_game_skip";
	public const string E_SOUND_OPENED =							prefix+"menu_sound";
	public const string E_MUSIC_ON =								prefix+"menu_sound_music_on";
	public const string E_MUSIC_OFF = 								prefix+"menu_sound_music_off";
	public const string E_MUTE = 									prefix+"menu_sound_mute";
	public const string E_PAUSE_PLAY =								prefix+"menu_sound_play_pause_button";
	public const string E_REWIND = 									prefix+"menu_sound_review";
	public const string E_FAST_FORWARD = 							prefix+"menu_sound_fast_forward";
	public const string E_REPEAT = 									prefix+"menu_sound_repeat";
	public const string E_MIX = 									prefix+"menu_sound_mix";
	public const string E_SOUND_CLOSED = 							prefix+"menu_sound_close";
	public const string E_TOOLS_OPEN = 								prefix+"menu_tools";
	public const string E_TOOLS_FULLSCREEN_ON =						prefix+"menu_tools_fullscreen_on";
	public const string E_TOOLS_FULLSCREEN_OFF =					prefix+"menu_tools_fullscreen_off";
	public const string E_TOOLS_SOUND_ON = 							prefix+"menu_tools_sound_on";
	public const string E_TOOLS_SOUND_OFF =							prefix+"menu_tools_sound_off";
	public const string E_TOOLS_RESET =								prefix+"menu_tools_reset_data";
	public const string E_TOOLS_CLOSED =							prefix+"menu_tools_done";
	public const string E_TUTORIAL =								prefix+"tutorial";
	public const string E_TUTORIAL_DONE = 							prefix+"tutorial_done";
	
	/// <summary>
	/// Static, so it affects every instance. When true, each request gets "&amp;debug=1" appended.
	/// </summary>
	public static bool debugSend = false;
	
	// Start is called once per scene
	void Start () {
		SendEvent(E_START_GAME);
	}
	
	public void SendEvent(string ev) {
		SendEvent(ev, null);
	}
	
	public void SendEvent(string eventString, string data) {
		// For example, SendEvent(E_MUTE) with no data and debugSend false produces url + "event="
		// + prefix + "menu_sound_mute" + "&land=" + the identifier.
		string requestUrl = url + "event=" + eventString;
		
		if(data != null)
			requestUrl += "&data="+data;
	
		requestUrl += "&land=" + landVALTETIAProductIdentifier;
		
		if(debugSend)
			requestUrl += "&debug=1";
		
		Debug.Log("Sending Event: "+eventString);
		// Each call starts its own coroutine, so several requests can be in flight at the same
		// time, and SendEvent returns at once.
		StartCoroutine("SendString", requestUrl);
	}

	private IEnumerator SendString(string url) {
		WWW www = new WWW(url);
		
		const float kTimeOut = 60.0f;
		
		// set things up to timeout after kTimeOut seconds
		float timer = 0.0f;
		
		// Checked once per frame. The loop ends when the request finishes, reports an error, or
		// has run for 60 seconds of summed Time.deltaTime. Because that is scaled game time, a
		// time scale of 0 stops the timer from advancing.
		while(timer<kTimeOut && !www.isDone && string.IsNullOrEmpty(www.error)) {
			timer += Time.deltaTime;
			yield return 0;
		}
		
		// The error is checked before the timeout, so a request that both failed and ran out of
		// time reports its error. The body of a successful response is never read.
		if(!string.IsNullOrEmpty(www.error)) {
			Debug.LogError(string.Format("There was the following error contacting Web Event Logger at url \"{0}\": {1}", url, www.error));
			yield break;
		} else if(timer>=kTimeOut) {
			Debug.LogError(string.Format("Contacting Web Logger at url \"{0}\" failed because it timed out at {1} seconds", url, kTimeOut));
			yield break;
		}
		
		yield break;
	}
}
