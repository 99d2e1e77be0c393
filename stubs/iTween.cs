// Stand-in for iTween: MoveTo and ScaleTo tweens over (scaled or unscaled) time that send their
// oncomplete message; written from the game's calls, not iTween's code.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum LoopType {
		pingPong
	}

	public enum EaseType {
		linear,
		easeInQuart,
		easeOutQuart,
		easeInOutQuad
	}

	private bool scale;
	private Hashtable args;
	private bool local;
	private float time;
	private float delay;
	private float elapsed;
	private bool running;
	private Vector3 from;
	private Vector3 to;
	private bool stopped;

	/// <summary>
	/// Keys are read case-insensitively.
	/// </summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, args, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, args, true);
	}

	/// <summary>
	/// Stops every tween in the scene.
	/// </summary>
	public static void Stop() {
		foreach (GameObject go in Engine.LiveObjects()) {
			foreach (iTween tween in go.GetComponents<iTween>()) {
				tween.End();
			}
		}
	}

	/// <summary>
	/// A new tween replaces the running one of the same kind on the object.
	/// </summary>
	private static void Launch(GameObject target, Hashtable args, bool scale) {
		foreach (iTween running in target.GetComponents<iTween>()) {
			if (running.scale == scale) {
				running.End();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.scale = scale;
		tween.args = args;
		tween.local = Flag(args, "islocal");
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
	}

	private void End() {
		stopped = true;
		Destroy(this);
	}

	private void Update() {
		if (stopped) {
			return;
		}
		// With ignoretimescale each frame advances by the fixed StandIn.FRAME_TIME, where iTween
		// measures real time.
		float dt = Flag(args, "ignoretimescale") ? StandIn.FRAME_TIME : Time.deltaTime;
		if (!running) {
			delay -= dt;
			if (delay > 0) {
				return;
			}
			running = true;
			from = Current;
			to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
			dt = 0;
		}
		elapsed += dt;
		float t = time <= 0 ? 1 : Math.Min(1, elapsed / time);
		Current = from + (to - from) * Ease(t);
		if (t < 1) {
			return;
		}
		if (args["looptype"] is LoopType loop && loop == LoopType.pingPong) {
			Vector3 swap = from;
			from = to;
			to = swap;
			elapsed = 0;
			return;
		}
		End();
		if (args["oncomplete"] is string message) {
			GameObject target = args["oncompletetarget"] as GameObject;
			(target != null ? target : gameObject).SendMessage(message);
		}
	}

	private Vector3 Current {
		get {
			if (scale) {
				return transform.localScale;
			}
			return local ? transform.localPosition : transform.position;
		}
		set {
			if (scale) {
				transform.localScale = value;
			} else if (local) {
				transform.localPosition = value;
			} else {
				transform.position = value;
			}
		}
	}

	private float Ease(float t) {
		// Without an easetype the stub eases linearly, while iTween's default is easeOutExpo.
		EaseType ease = args["easetype"] is EaseType e ? e : EaseType.linear;
		if (ease == EaseType.easeInQuart) {
			return t * t * t * t;
		}
		if (ease == EaseType.easeOutQuart) {
			return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
		}
		if (ease == EaseType.easeInOutQuad) {
			return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		}
		return t;
	}

	private static float Number(Hashtable args, string key, float fallback) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	private static bool Flag(Hashtable args, string key) {
		return args.ContainsKey(key) && Convert.ToBoolean(args[key]);
	}
}
