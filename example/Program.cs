// Does the engine's part for one level of the game. It builds the level's scene, runs a
// first frame, then takes the player's input from standard input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds Level1's scene holding every script of the game, and runs frames for the player's commands.
/// </summary>
public static class Program {
	public static void Main () {
		BuildScene();
		string line;
		// ReadLine returns null at the end of input, which ends the program; an empty line still
		// runs one frame through Run.
		while((line = Console.ReadLine()) != null)
			Run(line);
	}

	/// <summary>
	/// The tests call this again for every case, so it must build the whole scene from nothing each
	/// time.
	/// </summary>
	public static void BuildScene () {
		Host.Clear();
		// MainMenu.InGame and the pickup command read this name.
		Application.loadedLevelName = "Level1";

		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<AudioListener>();
		mainCamera.AddComponent<CameraController>();
		new GameObject("Player").AddComponent<PlayerController>();

		GameObject game = new GameObject("Game");
		game.AddComponent<GameManager>();
		game.AddComponent<ProgressManager>();
		game.AddComponent<CyteraWebEventLogger>();
		game.AddComponent<Messager>();
		game.AddComponent<LevelCompleteManager>();
		game.AddComponent<CollectableManager>();
		MainMenu menu = game.AddComponent<MainMenu>();
		// The options screen is shown first; the other two are swapped in by MainMenu.
		menu.currentDelegate = game.AddComponent<OptionsDelegate>();
		menu.areYouSureDelegate = game.AddComponent<AreYouSureDelegate>();
		menu.mp3PlayerDelegate = game.AddComponent<Mp3PlayerDelegate>();

		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		MusicManager songs = music.AddComponent<MusicManager>();
		// The pickup test expects Level1's song to be listed as "Song 1", so keep both arrays in
		// this order.
		songs.levels = new string[] { "Level1", "Level2" };
		songs.songs = new AudioClip[] { new AudioClip { name = "Song 1" }, new AudioClip { name = "Song 2" } };

		GameObject cutscene = new GameObject("Cutscene Camera");
		// Start off so Main Camera is the only enabled camera until the cutscene turns these on.
		cutscene.AddComponent<Camera>().enabled = false;
		cutscene.AddComponent<AudioListener>().enabled = false;
		// A 3-second clip: the tests' "wait 3.1" outlasts it and sees the cutscene end.
		cutscene.AddComponent<Animation>().clip = new AnimationClip { length = 3 };
		// Only index 0 exists, so PlayCutscene(1) is past the array.
		game.AddComponent<CutsceneManager>().targetsWithAnimations = new Transform[] { cutscene.transform };

		Host.Frame();
	}

	public static void Run (string command) {
		// Repeated spaces make no empty words; a blank command has no first word, matches no case
		// and still runs one frame.
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Invariant culture makes "4.5" parse the same under every locale. A missing or malformed
		// number throws.
		float At (int n) => float.Parse(words[n], CultureInfo.InvariantCulture);
		switch(words.FirstOrDefault()) {
		case "key":
			// Case-sensitive, and throws on a name KeyCode does not have.
			Input.key = Enum.Parse<KeyCode>(words[1]);
			break;
		case "click":
			Input.click = new Vector3(At(1), At(2), 0);
			break;
		case "wait":
			// A zero or negative wait runs no frame at all, because the return below skips the
			// final frame.
			for(float end = Time.time + At(1); Time.time < end; )
				Host.Frame();
			return;
		case "pickup":
			CollectableManager.i.PickupSong(PersistantData.MusicForLevel(Application.loadedLevelName));
			break;
		}
		Host.Frame();
		// Printed after the frame so it shows what that frame drew.
		if(words.FirstOrDefault() == "screen") {
			Console.WriteLine("cameras: " + string.Join(", ", Camera.allCameras.Select(c => c.name)));
			Console.WriteLine("drawn: " + string.Join(" | ", GUI.drawn));
		}
	}
}
