/*
 * Builds the level intro, level end and tip prefabs and hands them to GameManager; their offsets
 * are the same on HD and SD.
 */
using UnityEngine;

/// <summary>
/// The campaign level menus and tips of the game scenes.
/// </summary>
public static partial class Scenes {

	private static void SetupLevelPrefabs(GameManager gameManager) {
		// Buttons get their target (game_manager) from LevelMenuManager
		GameObject intro = StandIn.MakePrefab("level_intro_menu");
		intro.AddComponent<LevelMenuManager>();
		Text(intro, "level_txt", 0, 200, "");
		Text(intro, "goal_txt", 0, 80, "");
		// The PLAY text is a child of the button object at (0, 0), so it sits on the button and
		// moves with it.
		Text(Button(intro, "btn_play", 0, -100, "PlayLevel", null).gameObject, "play_txt", 0, 0, "PLAY");
		Button(intro, "btn_menu", 0, -220, "GoToMenu", null);
		gameManager.levelIntroMenuPrefab = intro;

		GameObject end = StandIn.MakePrefab("level_end_menu");
		end.AddComponent<LevelMenuManager>();
		Text(end, "success_txt", 0, 200, "LEVEL COMPLETE");
		Text(end, "failure_txt", 0, 200, "LEVEL FAILED");
		for (int i = 1; i <= 3; i++) {
			// Stars go at x = (i - 2) * 130, which gives -130, 0 and 130, centred on the menu.
			Sprite(end, "star_" + i, (i - 2) * 130, 60, 120, 120);
		}
		Button(end, "btn_replay", -180, -150, "ReplayLevel", null);
		Button(end, "btn_menu", 0, -150, "GoToMenu", null);
		Text(Button(end, "btn_next", 180, -150, "PlayNextLevel", null).gameObject, "next_txt", 0, 0, "NEXT");
		gameManager.levelEndMenuPrefab = end;

		GameObject tip = StandIn.MakePrefab("tip_menu");
		tip.AddComponent<TipMenuController>();
		// Every tip's text is named txt, so the tip node around it is what tells them apart.
		Text(Node(tip, "touch_tip"), "txt", 0, 0, "Tap the ninja to jump");
		Text(Node(tip, "spikes_tip"), "txt", 0, 0, "Avoid the spikes!");
		Text(Node(tip, "paddle_tip"), "txt", 0, 0, "Tilt the phone to move the paddle");
		Text(Node(tip, "lantern_tip"), "txt", 0, 0, "Tap an empty spot to hang a lantern");
		gameManager.tipMenuPrefab = tip;
	}
}
