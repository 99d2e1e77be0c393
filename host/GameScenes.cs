/*
 * Builds the three play scenes with one builder that differs only in the spikes sprite; only the
 * village adds the dragon eyes. BuildGame lays out world objects in screen units, multiplying HD
 * sizes by 0.6 on SD. It then creates game_manager, whose components receive the prefabs made
 * here. Item and level prefabs come last from SetupItemPrefabs and SetupLevelPrefabs, so the
 * managers they fill already exist.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The three game scenes: village, forest and volcano, built by one builder.
/// </summary>
public static partial class Scenes {

	private static void BuildVillageGame() {
		BuildGame("village_spikes");
	}

	private static void BuildForrestGame() {
		BuildGame("jungle_spikes");
	}

	private static void BuildVolcanoGame() {
		BuildGame("volcano_spikes");
	}

	/// <summary>
	/// Background, the episode's spikes (GameManager moves them), walls, HUD, menus (parked by
	/// GameManager) and game_manager with its prefabs. Sizes are for HD, scaled by 0.6 on SD.
	/// </summary>
	private static void BuildGame(string spikesName) {
		// Scale for sizes and offsets: the spikes band is 120 tall on HD and 72 on SD; Width and
		// Height switch on their own.
		float s = HD ? 1 : 0.6f;
		MainCamera();

		// layer_1 sits at half the width, so a child's x of 0 is the screen centre. The background
		// at local (0, Height/2) covers the screen, while the spikes start a full screen height
		// below it.
		GameObject layer = Node(null, "layer_1", Width / 2, 0);
		Sprite(layer, "background", 0, Height / 2, Width, Height);
		Box(Sprite(layer, spikesName, 0, -Height, Width, 120 * s).gameObject, Width, 120 * s, false);
		if (spikesName == "village_spikes") {
			Sprite(layer, "dragon_eyes", 0, Height * 0.8f, 120 * s, 40 * s).gameObject.AddComponent<DragonEyesController>();
		}

		// Each wall is 100 thick and centred 50 outside the screen, so its inner face lies on the
		// screen edge (x 0, x Width, y Height); the threefold length makes the walls overlap at
		// the corners.
		Box(Node(null, "left_wall", -50, Height / 2), 100, Height * 3, false);
		Box(Node(null, "right_wall", Width + 50, Height / 2), 100, Height * 3, false);
		Box(Node(null, "top_wall", Width / 2, Height + 50), Width * 3, 100, false);

		GameObject hud = Node(null, "game_hud");
		hud.AddComponent<HudManager>();
		Text(hud, "hud_points", Width / 2, Height - 50 * s, "0");
		Text(hud, "hud_lifes", 60 * s, Height - 50 * s, "3");
		Text(hud, "hud_gravity", Width - 60 * s, Height - 50 * s, "1");
		Text(hud, "hud_time", Width / 2, Height - 110 * s, "");

		Button(null, "pause", Width - 70 * s, 60 * s, "PauseGame", null);

		// pause_menu and game_over_menu both hold a menu_button, so a path to either has to start
		// from its menu, as in game_over_menu/menu_button.
		GameObject pauseMenu = Node(null, "pause_menu");
		Text(pauseMenu, "pause_text", 0, 200 * s, "PAUSED");
		Button(pauseMenu, "resume_button", 0, 0, "ResumeGame", null);
		Button(pauseMenu, "menu_button", 0, -150 * s, "GoToMenu", null);

		GameObject gameOver = Node(null, "game_over_menu");
		gameOver.AddComponent<GameOverManager>();
		Text(gameOver, "score_text", 0, 300 * s, "0");
		Text(gameOver, "gravity_level_label", -100 * s, 200 * s, "GRAVITY LEVEL");
		Text(gameOver, "round_gravity_text", 150 * s, 200 * s, "1");
		Text(gameOver, "best_score_label", -100 * s, 100 * s, "BEST SCORE");
		Text(gameOver, "best_score_text", 150 * s, 100 * s, "0");
		Text(gameOver, "best_gravity_text", 150 * s, 40 * s, "0");
		Button(gameOver, "replay_button", -100 * s, -150 * s, "Replay", null);
		Button(gameOver, "menu_button", 100 * s, -150 * s, "GoToMenu", null);

		GameObject rating = Node(null, "rating_menu");
		Text(rating, "rate_us_text", 0, 200 * s, "RATE US");
		Text(rating, "get_bonus_txt", 0, 120 * s, "AND GET A BONUS");
		Button(rating, "rate_button", -100 * s, -100 * s, "Rate", null);
		Text(rating, "rate_txt", -100 * s, -100 * s, "RATE");
		Button(rating, "later_button", 100 * s, -100 * s, "Later", null);
		Text(rating, "later_txt", 100 * s, -100 * s, "LATER");

		GameObject managerObject = Node(null, "game_manager");
		GameManager manager = managerObject.AddComponent<GameManager>();
		ItemSpawnManager spawnManager = managerObject.AddComponent<ItemSpawnManager>();
		IngameMusicStore music = managerObject.AddComponent<IngameMusicStore>();
		// Every public AudioClip field of IngameMusicStore gets a clip named after the field, so a
		// new clip field is filled without changing this builder.
		foreach (FieldInfo field in typeof(IngameMusicStore).GetFields()) {
			if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(music, Clip(field.Name));
			}
		}
		managerObject.AddComponent<TouchController>();
		ComboManager combo = managerObject.AddComponent<ComboManager>();
		DecoManager deco = managerObject.AddComponent<DecoManager>();

		// The ninja prefab gets the ninja tag, a Rigidbody and a solid 80-unit box (48 on SD), and
		// starts at three quarters of the screen height.
		GameObject ninja = Art("ninja", 80 * s, 80 * s);
		ninja.tag = GameContstants.NINJA_TAG_NAME;
		ninja.transform.position = new Vector3(Width / 2, Height * 0.75f, 0);
		ninja.AddComponent<Rigidbody>();
		Box(ninja, 80 * s, 80 * s, false);
		ninja.AddComponent<NinjaManager>();
		manager.ninjaPrefab = ninja;

		manager.gravityLevelTextPrefab = StandIn.MakePrefab("gravity_level_text");
		manager.gravityLevelTextPrefab.transform.position = new Vector3(Width / 2, Height / 2, 0);
		manager.gravityLevelTextPrefab.AddComponent<tk2dTextMesh>();
		manager.gravityLevelTextPrefab.AddComponent<GravityLevelTextController>();

		// GameManager and ComboManager share this prefab; its children must keep the names
		// combo_label and combo_points, which ComboTextController looks up in Start.
		GameObject comboText = StandIn.MakePrefab("combo_text");
		comboText.transform.position = new Vector3(Width / 2, Height * 0.6f, 0);
		Text(comboText, "combo_label", 0, 0, "");
		Text(comboText, "combo_points", 0, -60 * s, "");
		comboText.AddComponent<ComboTextController>();
		manager.comboTextPrefab = comboText;
		combo.comboTextPrefab = comboText;

		manager.noSpikesWallPrefab = StandIn.MakePrefab("no_spikes_wall");
		Box(manager.noSpikesWallPrefab, Width, 40 * s, false);
		// Both paddle prefabs are built on every device, and their sizes are not multiplied by s.
		manager.paddleNormal = Paddle("paddle", 120, 18);
		manager.paddleHD = Paddle("paddle_hd", 200, 30);

		deco.cloudPrefab = Art("cloud", 200 * s, 100 * s);
		deco.cloudPrefab.AddComponent<DecoMovingObjectController>();
		deco.floePrefab = Art("floe", 240 * s, 60 * s);
		deco.floePrefab.AddComponent<DecoMovingObjectController>();

		SetupItemPrefabs(spawnManager);
		SetupLevelPrefabs(manager);
	}

	private static GameObject Paddle(string name, float w, float h) {
		GameObject paddle = Art(name, w, h);
		Box(paddle, w, h, false);
		paddle.AddComponent<PaddleController>();
		return paddle;
	}
}
