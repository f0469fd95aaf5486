using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each feature of the game, run through the example's scene as a player would.
/// </summary>
public class GameTests {
	// Every request the scene sends goes through this proxy on this machine, set before the first.
	static TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);

	/// <summary>
	/// Runs before any test, so the proxy is set before the scene sends its first request.
	/// </summary>
	[ModuleInitializer]
	internal static void PointRequestsAtThisMachine () {
		proxy.Start();
		// Port 0 lets the system choose a free port; the listener is started first so its endpoint
		// holds the real one.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
	}

	static StringWriter Scene () {
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		// Saved data from earlier tests would otherwise carry into this scene.
		PlayerPrefs.DeleteAll();
		Program.BuildScene();
		return log;
	}

	static int Sent (StringWriter log, string ev) {
		// The number of pieces minus one is the number of matches: "x Sending Event: a y Sending
		// Event: a" splits into 3 pieces, giving 2.
		return log.ToString().Split("Sending Event: " + ev).Length - 1;
	}

	[Fact]
	public void SongPickupOpensTheMusicPlayerWithinItsWindow () {
		Scene();
		Program.Run("pickup");
		Assert.Contains("You got the song from this level! Press enter to open the Bonus Music Player!", GUI.drawn);
		Assert.True(PersistantData.MusicForLevel("Level1"));
		Assert.Equal(new[] { "Song 1" }, MusicManager.i.trackListing.Select(s => s.name));
		Program.Run("key Return");
		Program.Run("screen");
		Assert.Contains("> Song 1", GUI.drawn);

		Program.Run("click 610 500");
		Program.Run("pickup");
		Assert.Contains("You already had this song, but press enter to open the Bonus Music Player!", GUI.drawn);
		// By now the message's window has passed, so Return no longer opens the player.
		Program.Run("wait 4.5");
		Program.Run("key Return");
		Program.Run("screen");
		Assert.Contains("Options", GUI.drawn);
		Assert.DoesNotContain("You already had this song, but press enter to open the Bonus Music Player!", GUI.drawn);
	}

	static void AssertCutscene (bool playing) {
		Assert.Equal(!playing, CameraController.i.camera.enabled);
		// Single also proves exactly one camera is enabled.
		Assert.Equal(playing ? "Cutscene Camera" : "Main Camera", Camera.allCameras.Single().name);
		Assert.Equal(!playing, CameraController.i.gameObject.GetComponent<AudioListener>().enabled);
		Assert.Equal(playing, PlayerController.i.inputLocked);
		Assert.Equal(playing, GameManager.i.clockPaused);
	}

	[Fact]
	public void CutsceneSwapsCameraAndEndsOnAKeyOrAfterItsClip () {
		Scene();
		AssertCutscene(true);
		Program.Run("key Space");
		AssertCutscene(false);
		CutsceneManager.i.PlayCutscene(0);
		AssertCutscene(true);
		Program.Run("wait 3.1");
		AssertCutscene(false);
	}

	[Fact]
	public void CutsceneIgnoresATargetWithoutAnimationAndAnIndexPastTheArray () {
		StringWriter log = Scene();
		Program.Run("key Space");
		CutsceneManager.i.StartAnimation(new GameObject("No Animation").transform);
		Assert.Contains("You were missing an animation", log.ToString());
		AssertCutscene(false);
		CutsceneManager.i.PlayCutscene(1);
		AssertCutscene(false);
	}

	[Fact]
	public async Task EventReachesTheServerAndAFailureIsLogged () {
		StringWriter log = Scene();
		CyteraWebEventLogger.i.SendEvent("menu_tools", "Level1");
		string request;
		// Requests for other events are skipped. The 5-second limit throws, so a lost request
		// fails the test instead of hanging.
		do {
			TcpClient connection = await proxy.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(5));
			request = new StreamReader(connection.GetStream()).ReadLine();
		} while(!request.Contains("menu_tools"));
		Assert.Equal("GET http://events.example/log_event?event=menu_tools&data=Level1&land=12 HTTP/1.1", request);

		// With the proxy gone the next request cannot connect, and its error should be logged.
		proxy.Stop();
		CyteraWebEventLogger.i.SendEvent("menu_tools");
		Program.Run("wait 1");
		Assert.Contains("There was the following error contacting Web Event Logger at url \"http://events.example/log_event?event=menu_tools&land=12\"", log.ToString());
	}

	[Fact]
	public void OptionsWorkByClicks () {
		StringWriter log = Scene();
		bool fullScreen = Screen.fullScreen;
		Program.Run("click 170 230");
		Program.Run("wait 0.1");
		Assert.Equal(!fullScreen, Screen.fullScreen);
		Assert.Equal(1, Sent(log, "dcomlink_transportinators_game_menu_tools_fullscreen_"));

		Program.Run("click 170 270");
		Assert.True(ProgressManager.isSoundOff);
		Assert.Equal(1, Sent(log, CyteraWebEventLogger.E_MUTE));
		Assert.Equal(1, Sent(log, CyteraWebEventLogger.E_TOOLS_SOUND_OFF));

		PersistantData.SetJustMusicForLevel("Level1", true);
		Program.Run("click 300 380");
		Assert.Equal(1, Sent(log, CyteraWebEventLogger.E_TOOLS_RESET));
		// (210,310) falls inside Yes, which spans (200,300) to (350,365).
		Program.Run("click 210 310");
		Program.Run("screen");
		Assert.False(PersistantData.MusicForLevel("Level1"));
		Assert.Contains("Options", GUI.drawn);

		Program.Run("click 610 500");
		Assert.True(ProgressManager.i.nextMainMenuLoadsMap);
		Assert.Equal(ProgressManager.mainMenuLevel, Application.loadedLevelName);
		Program.Run("screen");
		Assert.Contains("Done", GUI.drawn);
		Assert.DoesNotContain("Menu", GUI.drawn);
		Program.Run("click 610 500");
		Program.Run("screen");
		Assert.Empty(GUI.drawn);
		Assert.Equal(1, Sent(log, CyteraWebEventLogger.E_TOOLS_CLOSED));

		// At 1280x720 the 800x600 layout is scaled by 1.2 and centred: the sound toggle moves to
		// (354,318) to (474,354).
		Screen.width = 1280;
		Screen.height = 720;
		Scene();
		// Inside the shifted toggle, but outside where it sits at 800x600.
		Program.Run("click 360 322");
		// Restored so later tests click against the unscaled layout.
		Screen.width = 800;
		Screen.height = 600;
		Assert.False(ProgressManager.isSoundOff);
	}

	[Fact]
	public void LevelRecordsMergeAndAwardTrophiesAtTheirEdges () {
		PlayerPrefs.DeleteAll();
		PersistantData.SetJustMusicForLevel("Level1", true);
		// Setting a record keeps music already saved for the level.
		PersistantData.SetForLevel("Level1", false, 40, 50, 30, 8, 10, 100);
		Assert.True(PersistantData.MusicForLevel("Level1"));
		PlayerPrefs.DeleteAll();
		Assert.Null(PersistantData.GetForLevel("Level1"));
		PersistantData.SetForLevel("Level1", true, 40, 50, 30, 8, 10, 100);
		// Merged: the lower time 40 and the higher score 100 stay, while the thresholds and orb
		// total become 55, 35 and 12. 40 is under silver 55 but over gold 35, which gives Silver.
		PersistantData.SetForLevel("Level1", false, 45, 55, 35, 9, 12, 90);
		PersistantData record = PersistantData.GetForLevel("Level1");
		Assert.Equal("(music:yes time:40(Silver) orbs:9(None) score:100)", record.ToString());
		Assert.Equal(new object[] { 55f, 35f, 12 }, new object[] { record.silverTime, record.goldTime, record.totalOrbs });

		// With goldTime 35, a time of 36 still earns Gold and 36.01 does not.
		record.time = 36;
		Assert.Equal(PersistantData.Trophy.Gold, record.timeTrophy);
		record.time = 36.01f;
		Assert.Equal(PersistantData.Trophy.Silver, record.timeTrophy);
		record.orbs = 8;
		record.totalOrbs = 10;
		Assert.Equal(PersistantData.Trophy.Silver, record.orbTrophy);
		record.orbs = 7;
		Assert.Equal(PersistantData.Trophy.None, record.orbTrophy);
		// A level with no orbs earns Gold.
		record.orbs = record.totalOrbs = 0;
		Assert.Equal(PersistantData.Trophy.Gold, record.orbTrophy);
	}
}
