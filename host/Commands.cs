using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The player's input, one command a line: wait, press, tap, tilt, back, show, quit. Every
/// command but wait runs the frames it needs to take effect.
/// </summary>
public static class Commands {

	/// <summary>
	/// Runs one command; false when the game should end.
	/// </summary>
	public static bool Execute(string line) {
		string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) {
			return true;
		}
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
			case "wait":
				StandIn.Run(Number(arg));
				break;
			case "press":
				Press(arg);
				break;
			case "tap":
				if (words.Length > 2) {
					StandIn.Tap(new Vector3(Number(words[1]), Number(words[2]), 0));
				} else {
					StandIn.Tap(Require(arg, true));
				}
				StandIn.Run(2 * StandIn.FRAME_TIME);
				break;
			case "tilt":
				StandIn.Tilt(Number(arg));
				break;
			case "back":
				StandIn.PressKey(KeyCode.Escape);
				StandIn.Frame();
				break;
			case "show":
				StandIn.Print(Show(Require(arg, false).transform, ""));
				break;
			case "quit":
				return false;
			default:
				throw new ArgumentException("unknown command: " + words[0]);
		}
		return !StandIn.QuitRequested;
	}

	/// <summary>
	/// Presses the tk2dButton on the active object (or the first one inside it).
	/// </summary>
	public static void Press(string path) {
		GameObject go = Require(path, true);
		tk2dButton button = go.GetComponent<tk2dButton>() ?? go.GetComponentInChildren<tk2dButton>();
		if (button == null) {
			throw new ArgumentException("no button on " + path);
		}
		button.Press();
		StandIn.Frame();
	}

	/// <summary>
	/// A path of names separated by '/': the first among all scene objects, each next one inside
	/// the one before. A name also matches its "(Clone)"; "name:n" is the n-th match (from 1).
	/// </summary>
	public static GameObject Find(string path, bool activeOnly) {
		Transform scope = null;
		foreach (string part in path.Split('/')) {
			string[] pieces = part.Split(':');
			int wanted = pieces.Length > 1 ? int.Parse(pieces[1]) : 1;
			scope = Match(scope, pieces[0], wanted, activeOnly);
			if (scope == null) {
				return null;
			}
		}
		return scope.gameObject;
	}

	private static Transform Match(Transform scope, string name, int wanted, bool activeOnly) {
		GameObject[] candidates = scope == null ? StandIn.SceneObjects() : Array.ConvertAll(scope.gameObject.GetComponentsInChildren<Transform>(true), t => t.gameObject);
		foreach (GameObject go in candidates) {
			if ((go.name == name || go.name == name + "(Clone)") && (!activeOnly || go.activeInHierarchy) && --wanted == 0) {
				return go.transform;
			}
		}
		return null;
	}

	private static GameObject Require(string path, bool activeOnly) {
		GameObject go = Find(path, activeOnly);
		if (go == null) {
			throw new ArgumentException("no " + (activeOnly ? "active " : "") + "object " + path);
		}
		return go;
	}

	/// <summary>
	/// The subtree: name, active, position and the text a mesh shows.
	/// </summary>
	public static string Show(Transform t, string indent) {
		StringBuilder sb = new StringBuilder();
		sb.Append(indent).Append(t.name).Append(t.gameObject.activeInHierarchy ? "" : " (inactive)").Append(' ').Append(t.position);
		tk2dTextMesh mesh = t.GetComponent<tk2dTextMesh>();
		if (mesh != null) {
			sb.Append(" \"").Append(mesh.Shown).Append('"');
		}
		foreach (Transform child in t) {
			sb.Append('\n').Append(Show(child, indent + "  "));
		}
		return sb.ToString();
	}

	private static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
