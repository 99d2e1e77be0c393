// Stand-in for Unity's runtime services (Time, RuntimePlatform, SystemLanguage, Application,
// KeyCode, TouchPhase, Touch, Input, Debug, Screen, SleepTimeout, PlayerPrefs, AudioClip,
// AudioSource, TextAsset, Camera): written from the game's calls, not Unity's code.
// A device's effects (sounds, URLs, quitting) are printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1;
		public static float fixedDeltaTime = StandIn.FRAME_TIME;

		/// <summary>
		/// The frame time (0.02 s) times timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; }

		public static float time {
			get { return (float) Engine.time; }
		}
	}

	public enum RuntimePlatform {
		Android
	}

	public enum SystemLanguage {
		Chinese,
		English,
		Japanese,
		Korean
	}

	public static class Application {
		public static RuntimePlatform platform {
			// Always Android here, whatever the host runs on, unlike Unity, which reports the
			// platform the game is actually running on.
			get { return RuntimePlatform.Android; }
		}

		public static SystemLanguage systemLanguage {
			get { return StandIn.Language; }
		}

		public static string loadedLevelName {
			get { return Engine.loadedLevel; }
		}

		/// <summary>
		/// The scene loads at the end of the frame; an unknown name is an error.
		/// </summary>
		public static void LoadLevel(string name) {
			if (!Engine.builders.ContainsKey(name)) {
				throw new ArgumentException("unknown scene: " + name);
			}
			Engine.pendingLevel = name;
		}

		public static void OpenURL(string url) {
			StandIn.Print("[url] " + url);
		}

		public static void Quit() {
			StandIn.Print("[quit]");
			StandIn.QuitRequested = true;
		}
	}

	public enum KeyCode {
		None,
		Escape
	}

	public enum TouchPhase {
		Began,
		Ended
	}

	public struct Touch {
		public TouchPhase phase;
	}

	public static class Input {
		internal struct Event {
			public bool tap;
			public Vector3 point;
			public GameObject target;
			public KeyCode key;
		}

		private static readonly Queue<Event> queue = new Queue<Event>();
		private static KeyCode keyDown;
		private static bool buttonDown;
		private static bool buttonUp;
		private static bool releasePending;
		private static Vector3 point;
		private static GameObject target;

		public static Vector3 acceleration;

		public static Touch[] touches {
			// Always empty here, unlike Unity, which lists the current touches, so touch-reading
			// code sees none and taps reach the game only through the Fire1 button.
			get { return new Touch[0]; }
		}

		/// <summary>
		/// Where the last touch is; a touch on an object follows the object.
		/// </summary>
		public static Vector3 mousePosition {
			get { return target != null ? target.transform.position : point; }
		}

		public static bool GetKeyDown(KeyCode key) {
			return keyDown == key && key != KeyCode.None;
		}

		public static bool GetButtonDown(string buttonName) {
			// Any other name gives false here, unlike Unity, which throws for a button not set up
			// in its input settings.
			return buttonName == "Fire1" && buttonDown;
		}

		public static bool GetButtonUp(string buttonName) {
			return buttonName == "Fire1" && buttonUp;
		}

		internal static void Queue(Event e) {
			queue.Enqueue(e);
		}

		internal static void NextFrame() {
			keyDown = KeyCode.None;
			buttonDown = false;
			buttonUp = releasePending;
			releasePending = false;
			if (buttonUp || queue.Count == 0) {
				return;
			}
			Event e = queue.Dequeue();
			if (e.tap) {
				buttonDown = true;
				releasePending = true;
				point = e.point;
				target = e.target;
			} else {
				keyDown = e.key;
			}
		}

		internal static void Clear() {
			queue.Clear();
			keyDown = KeyCode.None;
			buttonDown = buttonUp = releasePending = false;
			target = null;
			acceleration = Vector3.zero;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			StandIn.Print("[log] " + message);
		}

		public static void LogError(object message) {
			StandIn.Print("[error] " + message);
		}
	}

	public static class Screen {
		/// <summary>
		/// A plain value here that changes nothing, unlike Unity, where setting it to NeverSleep
		/// keeps the device screen from dimming.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public static int NeverSleep = -1;
	}

	/// <summary>
	/// Kept in memory, and in a file when the host names one (written on every change).
	/// </summary>
	public static class PlayerPrefs {
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		internal static string file;

		internal static void Open(string path) {
			values.Clear();
			file = path;
			if (path != null && File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int tab = line.IndexOf('\t');
					if (tab > 0) {
						values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static int GetInt(string key) {
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue) {
			return values.TryGetValue(key, out string v) ? (int) float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key) {
			return GetFloat(key, 0);
		}

		public static float GetFloat(string key, float defaultValue) {
			return values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value) {
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void Save() {
			if (file != null) {
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, string> pair in values) {
					lines.Add(pair.Key + "\t" + pair.Value);
				}
				File.WriteAllLines(file, lines);
			}
		}

		private static void Set(string key, string value) {
			values[key] = value;
			Save();
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	/// <summary>
	/// Prints what it plays: music as [music], one-shots as [sound] with their volume.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		private bool playing;

		public bool isPlaying {
			get { return playing; }
		}

		public void Play() {
			playing = true;
			StandIn.Print("[music] play " + ClipName(clip));
		}

		public void Pause() {
			playing = false;
			StandIn.Print("[music] pause " + ClipName(clip));
		}

		public void Stop() {
			playing = false;
			StandIn.Print("[music] stop " + ClipName(clip));
		}

		public void PlayOneShot(AudioClip oneShot, float volume) {
			StandIn.Print("[sound] " + ClipName(oneShot) + " " + volume.ToString(CultureInfo.InvariantCulture));
		}

		private static string ClipName(AudioClip c) {
			return c == null ? "(none)" : c.name;
		}
	}

	public class TextAsset : Object {
		private readonly string _text;

		public TextAsset(string text) {
			_text = text;
		}

		public string text {
			get { return _text; }
		}
	}

	/// <summary>
	/// Orthographic and at the origin: a screen point is a world point.
	/// </summary>
	public class Camera : Component {
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(new Vector3(position.x, position.y, -10000));
		}
	}
}
