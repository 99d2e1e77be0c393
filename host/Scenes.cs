using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The scene builders: what the game's Unity scenes hold, built in code with placeholder art (a
/// size). Each scene is registered under its name and under its _hd name.
/// </summary>
public static partial class Scenes {

	/// <summary>
	/// The HD scheme (800x1280, the default) or a 480x800 device (--sd).
	/// </summary>
	public static bool HD = true;

	public static float Width {
		get { return HD ? 800 : 480; }
	}

	public static float Height {
		get { return HD ? 1280 : 800; }
	}

	public static void Register() {
		Add("splash", BuildSplash);
		Add("main_menu", BuildMainMenu);
		Add("mode_selection", BuildModeSelection);
		Add("campaign_selection", BuildCampaignSelection);
		Add("episode_selection", BuildEpisodeSelection);
		Add("tutorial", BuildTutorial);
		Add("village_game", BuildVillageGame);
		Add("forrest_game", BuildForrestGame);
		Add("volcano_game", BuildVolcanoGame);
	}

	private static void Add(string name, Action build) {
		StandIn.RegisterScene(name, build);
		StandIn.RegisterScene(name + "_hd", build);
	}

	/// <summary>
	/// An object under parent (a root when parent is null) at a local position.
	/// </summary>
	public static GameObject Node(GameObject parent, string name, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static tk2dSprite Sprite(GameObject parent, string name, float x, float y, float w, float h) {
		tk2dSprite sprite = Node(parent, name, x, y).AddComponent<tk2dSprite>();
		sprite.placeholderSize = new Vector3(w, h, 0);
		return sprite;
	}

	public static tk2dTextMesh Text(GameObject parent, string name, float x, float y, string text) {
		tk2dTextMesh mesh = Node(parent, name, x, y).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.Commit();
		return mesh;
	}

	/// <summary>
	/// A button sprite that sends message to target (its own object when null).
	/// </summary>
	public static tk2dButton Button(GameObject parent, string name, float x, float y, string message, GameObject target) {
		tk2dButton button = Sprite(parent, name, x, y, 120, 80).gameObject.AddComponent<tk2dButton>();
		button.messageName = message;
		button.targetObject = target;
		return button;
	}

	/// <summary>
	/// main_camera at the origin: tk2d's pixel-perfect camera, so screen = world.
	/// </summary>
	public static GameObject MainCamera() {
		GameObject camera = Node(null, "main_camera");
		tk2dCamera tk = camera.AddComponent<tk2dCamera>();
		tk.TargetResolution = new Vector2(Width, Height);
		tk.NativeResolution = new Vector2(Width, Height);
		camera.AddComponent<Camera>();
		return camera;
	}

	public static BoxCollider Box(GameObject go, float w, float h, bool trigger) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, 10);
		box.isTrigger = trigger;
		return box;
	}

	public static AudioClip Clip(string name) {
		return new AudioClip(name);
	}

	/// <summary>
	/// A data file of src/Resources, copied next to the program.
	/// </summary>
	public static TextAsset Resource(string fileName) {
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", fileName)));
	}
}
