/*
 * Builds the splash, main menu and mode selection scenes, each around a main_camera that carries
 * the scene's manager. The splash only gathers prefabs, data files and the music and font objects.
 * The menu scenes lay out buttons whose messages go to that camera or, with a null target, to the
 * button itself.
 */
using UnityEngine;

/// <summary>
/// The splash, main menu and game-mode scenes.
/// </summary>
public static partial class Scenes {

	private static void BuildSplash() {
		GameObject camera = MainCamera();
		SplashManager splash = camera.AddComponent<SplashManager>();
		// Each logo comes in an HD and a normal size, the normal one 0.6 of the HD one (600x300
		// becomes 360x180). The two backgrounds match the 800x1280 and 480x800 screens.
		splash.companyLogoPrefabHD = Logo("company_logo_hd", 600, 300);
		splash.companyLogoPrefabNormal = Logo("company_logo", 360, 180);
		splash.gameLogoPrefabHD = Logo("game_logo_hd", 700, 500);
		splash.gameLogoPrefabNormal = Logo("game_logo", 420, 300);
		splash.backgroundHD = Art("background_hd", 800, 1280);
		splash.backgroundNormal = Art("background", 480, 800);
		// Both XML files are read from the Resources folder beside the program while the scene is
		// built; File.ReadAllText throws if one is missing.
		splash.levelXml = Resource("levels.xml");
		splash.localizationXml = Resource("localization.xml");
		splash.adManagerPrefab = StandIn.MakePrefab("ad_manager");
		splash.adManagerPrefab.AddComponent<AdManager>();
		splash.chartBoostManagerPrefab = StandIn.MakePrefab("chartboost_manager");
		splash.chartBoostManagerPrefab.AddComponent<ChartboostManager>();

		GameObject music = Node(null, "music_manager");
		music.AddComponent<AudioSource>();
		MusicManager musicManager = music.AddComponent<MusicManager>();
		musicManager.whip = Clip("whip");
		musicManager.gameTheme = Clip("game_theme");

		FontManager fonts = Node(null, "font_manager").AddComponent<FontManager>();
		fonts.cjkFont = new tk2dFontData("cjk_font");
		fonts.osakaFont = new tk2dFontData("osaka_font");
	}

	/// <summary>
	/// A prefab of placeholder art.
	/// </summary>
	private static GameObject Art(string name, float w, float h) {
		GameObject art = StandIn.MakePrefab(name);
		// Art adds only the sprite; callers that need a collider add a Box themselves.
		art.AddComponent<tk2dSprite>().placeholderSize = new Vector3(w, h, 0);
		return art;
	}

	private static GameObject Logo(string name, float w, float h) {
		GameObject logo = Art(name, w, h);
		logo.AddComponent<LogoController>();
		return logo;
	}

	private static void BuildMainMenu() {
		GameObject camera = MainCamera();
		MainMenuManager manager = camera.AddComponent<MainMenuManager>();
		Sprite(null, "background", Width / 2, Height / 2, Width, Height);

		// All three panels hang under menu. options_menu sits one screen width to the right of
		// main_menu and about_menu one to the left, so shifting menu by Width brings either one
		// into view.
		GameObject menu = Node(null, "menu");
		GameObject main = Node(menu, "main_menu");
		Lantern(main, "play_button", "main_play_label", Width / 2, Height * 0.55f);
		Lantern(main, "option_button", "main_options_label", Width / 4, Height * 0.4f);
		Lantern(main, "about_button", "main_about_label", Width * 3 / 4, Height * 0.4f);
		GameObject decoration = Sprite(main, "lantern", Width / 2, Height * 0.8f, 120, 160).gameObject;
		decoration.AddComponent<LanternLabelController>();
		Button(main, "facebook_logo", Width - 80, 160, "GoToFacebook", null).gameObject.AddComponent<FacebookLogoController>();

		GameObject options = Node(menu, "options_menu", Width, 0);
		// Label returns the art, so only the sprite is renamed to options_label_img; its text
		// keeps the name options_label_txt.
		Label(options, "options_label", Width / 2, Height * 0.8f, "OPTIONS").name = "options_label_img";
		Label(options, "music_label", Width / 3, Height * 0.6f, "MUSIC");
		Label(options, "sound_label", Width / 3, Height * 0.45f, "SOUND");
		// The music on and off buttons share one spot and send no message. The sound pair sends
		// the camera the opposite of what its name shows: btn_sound_on sends SetSoundOff.
		Button(options, "btn_music_on", Width * 2 / 3, Height * 0.6f, "", null).gameObject.AddComponent<MusicButtonController>();
		Button(options, "btn_music_off", Width * 2 / 3, Height * 0.6f, "", null).gameObject.AddComponent<MusicButtonController>();
		Button(options, "btn_sound_on", Width * 2 / 3, Height * 0.45f, "SetSoundOff", camera);
		Button(options, "btn_sound_off", Width * 2 / 3, Height * 0.45f, "SetSoundOn", camera);

		GameObject about = Node(menu, "about_menu", -Width, 0);
		Label(about, "about_label", Width / 2, Height * 0.8f, "ABOUT").name = "about_label_img";
		Text(about, "about_text", Width / 2, Height / 2, "A ninja, gravity and spikes.");

		// The exit button and both back buttons are all root objects at (80, 80).
		Button(null, "btn_exit", 80, 80, "ExitGame", camera);
		Button(null, "btn_options_back", 80, 80, "GoBack", camera);
		Button(null, "btn_about_back", 80, 80, "GoBack", camera);
	}

	/// <summary>
	/// A lantern button: sprite, button and shine; its label art and the text that
	/// replaces it in other locales.
	/// </summary>
	private static void Lantern(GameObject parent, string name, string label, float x, float y) {
		GameObject lantern = Sprite(parent, name, x, y, 150, 200).gameObject;
		lantern.AddComponent<tk2dButton>();
		lantern.AddComponent<LanternButtonController>();
		// The shine and the label are children at (0, 0), so both are centred on the lantern.
		Sprite(lantern, "shine", 0, 0, 150, 200);
		Label(lantern, label, 0, 0, "");
	}

	/// <summary>
	/// Label art (a sprite named name) and the text mesh name_txt beside it.
	/// </summary>
	private static GameObject Label(GameObject parent, string name, float x, float y, string text) {
		GameObject art = Sprite(parent, name, x, y, 200, 60).gameObject;
		Text(parent, name + "_txt", x, y, text);
		return art;
	}

	private static void BuildModeSelection() {
		GameObject camera = MainCamera();
		camera.AddComponent<GameModeManager>();
		Sprite(null, "background", Width / 2, Height / 2, Width, Height);
		Label(null, "game_modes_label", Width / 2, Height * 0.8f, "GAME MODES");
		// Both mode buttons send to the camera's GameModeManager, and each has its caption as a
		// child text at the button's centre.
		Text(Button(null, "campaign_button", Width / 2, Height * 0.55f, "CampaignMode", camera).gameObject, "campaign_mode_text", 0, 0, "CAMPAIGN");
		Text(Button(null, "endless_button", Width / 2, Height * 0.4f, "EndlessMode", camera).gameObject, "endless_mode_text", 0, 0, "ENDLESS");
		Button(null, "back_button", 80, 80, "GoBack", camera);
	}
}
