// A plain stand-in for the Unity engine, which is the host and is not rebuilt: input, time, screen,
// saved data, web requests and the immediate-mode GUI, with only the members that the game's scripts
// and its example call. Nothing is rendered: the GUI records its texts for the host to show.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine {
	/// <summary>
	/// A rectangle on the screen.
	/// </summary>
	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// A point or a scale.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	/// <summary>
	/// The GUI's transform: the scripts only ever scale it.
	/// </summary>
	public struct Matrix4x4 {
		public float m00, m11;

		public static Matrix4x4 identity { get { return Scale(new Vector3(1, 1, 1)); } }

		public static Matrix4x4 Scale (Vector3 scale) {
			return new Matrix4x4 { m00 = scale.x, m11 = scale.y };
		}
	}

	/// <summary>
	/// Number helpers.
	/// </summary>
	public static class Mathf {
		public static float Min (float a, float b) {
			return Math.Min(a, b);
		}
	}

	/// <summary>
	/// Writes the log to standard output.
	/// </summary>
	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void LogError (object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// The keys that the game and the example use.
	/// </summary>
	public enum KeyCode {
		None,
		Return,
		KeypadEnter,
		Space,
	}

	/// <summary>
	/// This frame's input, set by the host for the coming frame: a key, or a click at a point of the
	/// screen.
	/// </summary>
	public static class Input {
		public static KeyCode key;
		public static Vector3? click;

		public static bool anyKeyDown { get { return key != KeyCode.None || click != null; } }

		public static bool GetKeyDown (KeyCode code) {
			return key == code;
		}
	}

	/// <summary>
	/// Game time: the host advances it each frame.
	/// </summary>
	public static class Time {
		public static float time, deltaTime;
	}

	/// <summary>
	/// The window.
	/// </summary>
	public static class Screen {
		public static int width = 800, height = 600;
		public static bool fullScreen;
	}

	/// <summary>
	/// The loaded level; there are no scene files, so loading one only records its name.
	/// </summary>
	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel (string name) {
			loadedLevelName = name;
		}
	}

	/// <summary>
	/// Saved data, kept in memory.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey (string key) {
			return values.ContainsKey(key);
		}

		public static int GetInt (string key) {
			return HasKey(key) ? (int)values[key] : 0;
		}

		public static float GetFloat (string key) {
			return HasKey(key) ? (float)values[key] : 0;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static void SetFloat (string key, float value) {
			values[key] = value;
		}

		public static void DeleteAll () {
			values.Clear();
		}
	}

	/// <summary>
	/// A web request: a real HTTP GET, which honours the http_proxy setting.
	/// </summary>
	public class WWW {
		static HttpClient client = new HttpClient();
		public volatile bool isDone;
		public volatile string error;

		public WWW (string url) {
			client.GetAsync(url).ContinueWith(answer => {
				if(answer.IsFaulted)
					error = answer.Exception.GetBaseException().Message;
				else if(!answer.Result.IsSuccessStatusCode)
					error = (int)answer.Result.StatusCode + " " + answer.Result.ReasonPhrase;
				isDone = true;
			});
		}
	}

	/// <summary>
	/// An image.
	/// </summary>
	public class Texture : Object {
	}

	/// <summary>
	/// The GUI's look.
	/// </summary>
	public class GUISkin : Object {
	}

	/// <summary>
	/// The immediate-mode GUI: records the texts drawn, in order, and hits a button or toggle when
	/// this frame's click falls inside it as the matrix scales it and the open groups offset it.
	/// </summary>
	public static class GUI {
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static List<string> drawn = new List<string>();
		static Stack<Rect> groups = new Stack<Rect>();

		static void Draw (string text) {
			// A shadowed text is drawn twice in a row; it reads once.
			if(text != "" && (drawn.Count == 0 || drawn[drawn.Count - 1] != text))
				drawn.Add(text);
		}

		static bool Hit (Rect rect) {
			if(Input.click == null)
				return false;
			float x = Input.click.Value.x / matrix.m00, y = Input.click.Value.y / matrix.m11;
			foreach(Rect group in groups) {
				x -= group.x;
				y -= group.y;
			}
			return x >= rect.x && x < rect.x + rect.width && y >= rect.y && y < rect.y + rect.height;
		}

		public static void Box (Rect rect, string text, string style) {
			Draw(text);
		}

		public static void Label (Rect rect, string text, string style) {
			Draw(text);
		}

		public static bool Button (Rect rect, string text, string style) {
			Draw(text);
			return Hit(rect);
		}

		public static bool Toggle (Rect rect, bool value, string text, string style) {
			Draw(value ? "[x]" : "[ ]");
			return Hit(rect) ? !value : value;
		}

		public static void BeginGroup (Rect rect) {
			groups.Push(rect);
		}

		public static void BeginGroup (Rect rect, Texture image) {
			BeginGroup(rect);
		}

		public static void EndGroup () {
			groups.Pop();
		}
	}
}
