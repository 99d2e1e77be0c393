using UnityEngine;

/// <summary>
/// The campaign map, the endless picker and the tutorial.
/// </summary>
public static partial class Scenes {

	/// <summary>
	/// The map: campaign_header, episodes (village, forest, volcano: the manager fills
	/// them with level items) and the arrows under main_camera.
	/// </summary>
	private static void BuildCampaignSelection() {
		GameObject camera = MainCamera();
		CampaignSelectionManager manager = camera.AddComponent<CampaignSelectionManager>();
		manager.levelItemPrefab = LevelItem();
		Sprite(null, "background", Width / 2, Height / 2, Width, Height);

		GameObject header = Node(camera, "campaign_header", Width / 2, Height * 0.88f);
		string[] names = { "village", "forest", "volcano" };
		for (int i = 0; i < 3; i++) {
			Sprite(header, names[i] + "_grey", (i - 1) * Width / 4, 40, 100, 100);
			Sprite(header, names[i] + "_label", 0, -60, 300, 60);
		}
		Text(header, "episode_txt", 0, -60, "");

		GameObject episodes = Node(camera, "episodes");
		foreach (string name in names) {
			Node(episodes, name);
		}
		Arrows(camera);
		Button(null, "back_button", 80, 80, "GoBack", camera);
	}

	/// <summary>
	/// A level item: its button art (level_image) sends LoadLevel to the item, the
	/// number, and three stars.
	/// </summary>
	private static GameObject LevelItem() {
		GameObject item = StandIn.MakePrefab("level_item");
		item.AddComponent<LevelItemController>();
		Button(item, "level_image", 0, 0, "LoadLevel", null).GetComponent<tk2dSprite>().placeholderSize = new Vector3(100, 100, 0);
		Text(item, "level_num", 0, 0, "");
		GameObject stars = Node(item, "stars", 0, -40);
		for (int i = 1; i <= 3; i++) {
			Sprite(stars, "star" + i, (i - 2) * 30, 0, 28, 28);
		}
		return item;
	}

	private static void Arrows(GameObject camera) {
		Button(camera, "arrow_left", 60, Height * 0.45f, "BackEpisode", camera);
		Button(camera, "arrow_right", Width - 60, Height * 0.45f, "NextEpisode", camera);
	}

	/// <summary>
	/// The endless picker: one panel per episode side by side under main_camera/episodes,
	/// each with its label, difficulty, lock, play button and score box. A value text sits inside
	/// its label text, so hiding the label hides the value.
	/// </summary>
	private static void BuildEpisodeSelection() {
		GameObject camera = MainCamera();
		camera.AddComponent<EpisodeSelectionManager>();
		Sprite(null, "background", Width / 2, Height / 2, Width, Height);

		GameObject episodes = Node(camera, "episodes");
		Panel(episodes, camera, "village", "VILLAGE", "easy", "EASY", 0);
		Panel(episodes, camera, "forrest", "FOREST", "medium", "MEDIUM", 1);
		Panel(episodes, camera, "volcano", "VOLCANO", "hard", "HARD", 2);
		Arrows(camera);
		Button(null, "back_button", 80, 80, "GoBack", camera);
	}

	private static void Panel(GameObject episodes, GameObject camera, string name, string title, string level, string levelText, int index) {
		GameObject panel = Node(episodes, name, Width / 2 + index * Width, 0);
		Label(panel, "label", 0, Height * 0.8f, title);
		Text(panel, level, 0, Height * 0.72f, levelText);
		Sprite(panel, name + "_lock", 0, Height / 2, 160, 200);
		Button(panel, name + "_play_button", 0, Height / 2, "LoadEpisode", camera);

		GameObject box = Node(panel, name + "_score_box", 0, Height * 0.3f);
		Text(Text(box, name + "_best_score_text", -100, 40, "BEST SCORE").gameObject, name + "_best_score_value", 200, 0, "0");
		Text(Text(box, name + "_gravity_level_text", -100, -40, "GRAVITY LEVEL").gameObject, name + "_gravity_level_value", 200, 0, "0");
		Text(box, name + "_endless_unlocked_text", 0, 0, "Open all village levels to unlock endless mode");
		if (index > 0) {
			Text(box, name + "_lock_text", 0, 0, "Open all " + title.ToLower() + " levels to unlock");
		}
	}

	/// <summary>
	/// The tutorial: the pages in one strip (tutorial_slides, one screen apart: the control
	/// choice, page 1 for touch and for paddle, pages 2-4), the lantern and the buttons.
	/// </summary>
	private static void BuildTutorial() {
		GameObject camera = MainCamera();
		camera.AddComponent<TutorialController>();
		Sprite(null, "background", Width / 2, Height / 2, Width, Height);

		GameObject slides = Node(null, "tutorial_slides");
		GameObject choose = Node(slides, "choose_controls", Width / 2, Height / 2);
		Text(choose, "choose_controls_text", 0, Height * 0.3f, "CHOOSE CONTROLS");
		Text(Button(choose, "touch_button", -Width / 4, 0, "SetTouchOn", camera).gameObject, "touch_text", 0, -80, "TOUCH");
		Text(Button(choose, "paddle_button", Width / 4, 0, "SetPaddleOn", camera).gameObject, "paddle_text", 0, -80, "TILT");
		Sprite(choose, "on_left", -Width / 4, 60, 40, 40);
		Sprite(choose, "on_right", Width / 4, 60, 40, 40);

		Page(slides, "tutorial_1_touch", 1, "HOW TO PLAY", "Tap the ninja to jump", "Avoid the spikes!");
		Page(slides, "tutorial_1_paddle", 1, "HOW TO PLAY", "Tilt the phone to move the paddle", "Avoid the spikes!");
		Page(slides, "tutorial_2", 2, "COLLECT", "Coins give points", "Rarer coins are worth more",
			"A magnet pulls coins to you", "Grab the purse before it vanishes", "Quick catches make combos");
		Page(slides, "tutorial_3", 3, "AVOID OBSTACLES", "Obstacles cost a life", "Watch out for flying shurikens",
			"Beer makes the ninja dizzy", "Heavy armor makes jumps lower");
		Page(slides, "tutorial_4", 4, "LANTERNS", "Tap an empty spot to hang a lantern",
			"The ninja can bounce on it", "A new lantern takes a while");

		GameObject lantern = Sprite(null, "tutorial_lantern", Width / 2, Height * 0.85f, 120, 160).gameObject;
		lantern.AddComponent<LanternLabelController>();
		Label(lantern, "label", 0, 0, "");

		Label(Button(null, "play_button", Width * 3 / 4, 80, "PlayGame", camera).gameObject, "play_label", 0, 0, "");
		Label(Button(null, "next_button", Width / 2, 80, "NextTutorial", camera).gameObject, "next_label", 0, 0, "");
		Button(null, "back_button", 80, 80, "GoBack", camera);
	}

	/// <summary>
	/// A tutorial page n screens along the strip: header and txt_1.. texts.
	/// </summary>
	private static void Page(GameObject slides, string name, int n, string header, params string[] lines) {
		GameObject page = Node(slides, name, Width / 2 + n * Width, Height / 2);
		Text(page, "header", 0, Height * 0.3f, header);
		for (int i = 0; i < lines.Length; i++) {
			Text(page, "txt_" + (i + 1), 0, Height * 0.15f - i * 80, lines[i]);
		}
	}
}
