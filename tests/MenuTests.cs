/*
 * Drives the game through Play, which restarts it from the splash scene and feeds it host commands
 * ("wait", "press", "back"). Each test then checks the loaded scene, object state and the lines
 * collected in StandIn.Output across the menu flow: logos, sliding panels, saved audio settings,
 * mode scenes, CJK labels, locale XML, menu interstitials and the game scene's audio. All but the
 * localization test begin with Play.Start or Play.ToMainMenu, which reset the shared statics
 * first. Tests that need prefs to survive a restart point StandIn.PrefsFile at a temporary file
 * and delete it in finally.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void StartUpShowsBothLogosThenLoadsTheMainMenu() {
		// hd false picks the non-HD scene set, so the level name below has no _hd suffix and the
		// screen width is 480.
		Play.Start(hd: false);
		Play.Do("wait 1.5");
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("company_logo(Clone)"));
		Assert.NotNull(GameObject.Find("background(Clone)"));
		Assert.NotNull(GameObject.Find("ad_manager(Clone)"));
		// Fresh prefs make this the first launch, so GAME_COUNT is 1; the interstitial test
		// depends on this count.
		Assert.Equal(480f, GScreen.width);
		Assert.False(PortingHelper.SCHEME_HD);
		Assert.False(LocaleManager.NON_DEFAULT);
		Assert.Equal(1, GameContstants.GAME_COUNT);
		Assert.Equal(-1000f, GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE);
		// After 2.5 seconds in all, the company logo is gone and the game logo shows; 1.5 more
		// seconds (4 in all, the wait ToMainMenu uses) reach the main menu.
		Play.Do("wait 1");
		Assert.Null(GameObject.Find("company_logo(Clone)"));
		Assert.NotNull(GameObject.Find("game_logo(Clone)"));
		Play.Do("wait 1.5");
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.True(Play.Printed("[music] play game_theme"));
		Assert.True(Play.Printed("[ad] banner 7"));
	}

	[Fact]
	public void MainMenuSlidesToOptionsAndAboutAndBack() {
		Play.ToMainMenu();
		GameObject menu = Play.Find("menu");
		// Options slides the menu to x -800; the 1.2 second wait lets the slide finish before the
		// position is read.
		Play.Do("press option_button", "wait 1.2");
		Assert.Equal(-800f, menu.transform.localPosition.x);
		Assert.True(Play.Find("btn_options_back").activeSelf);
		Assert.False(Play.Find("btn_exit").activeSelf);
		// "back" from the options panel slides back to 0 and restores the exit button.
		Play.Do("back", "wait 1.2");
		Assert.Equal(0f, menu.transform.localPosition.x);
		Assert.True(Play.Find("btn_exit").activeSelf);
		// About slides the other way, to x +800.
		Play.Do("press about_button", "wait 1.2");
		Assert.Equal(800f, menu.transform.localPosition.x);
		Play.Do("press btn_about_back", "wait 1.2", "press facebook_logo");
		Assert.Equal(0f, menu.transform.localPosition.x);
		Assert.True(Play.Printed("[url] " + FacebookLogoController.FAN_PAGE));
		// "back" with no panel open asks the game to quit.
		Play.Do("back");
		Assert.True(StandIn.QuitRequested);
	}

	[Fact]
	public void MusicAndSoundOffAreSavedAndRestoredAtTheNextStart() {
		// The temporary prefs file lets settings survive between the two Play.Start calls, since
		// freshPrefs false keeps StandIn.PrefsFile across the reset.
		string prefs = Path.GetTempFileName();
		try {
			StandIn.PrefsFile = prefs;
			Play.Start(freshPrefs: false);
			Play.Do("wait 4", "press option_button", "wait 1.2", "press btn_music_on", "press btn_sound_on");
			Assert.True(Play.Printed("[music] pause game_theme"));
			Assert.True(Play.Find("btn_music_off").activeSelf);
			// Output is cleared first, so the check below sees only what the back press printed:
			// with sound off, no whip sound.
			Play.ClearOutput();
			Play.Do("press btn_options_back");
			Assert.False(Play.Printed("[sound] whip 1"));

			// Second launch: the saved prefs keep the theme from playing at startup and leave the
			// sound button off.
			Play.Start(freshPrefs: false);
			Play.Do("wait 4");
			Assert.False(Play.Printed("[music] play game_theme"));
			Assert.False(Play.Find("btn_sound_on").activeSelf);
			Play.Do("press option_button", "wait 1.2", "press btn_music_off");
			Assert.True(Play.Printed("[music] play game_theme"));
			Assert.True(PersistentManager.MUSIC_ENABLED);
			Assert.False(PersistentManager.SOUND_ENABLED);
		} finally {
			File.Delete(prefs);
		}
	}

	[Fact]
	public void GameModesLoadTheirScenes() {
		Play.ToMainMenu();
		Play.Do("press play_button", "wait 0.1", "press campaign_button", "wait 0.1");
		// Play.Start defaults to HD, so every scene name here ends in _hd.
		Assert.Equal("campaign_selection_hd", Application.loadedLevelName);
		Assert.Equal(GameManager.Type.TYPE_LEVEL, GameManager.GameType);
		Application.LoadLevel("mode_selection_hd");
		Play.Do("wait 0.1", "press endless_button", "wait 0.1");
		Assert.Equal("episode_selection_hd", Application.loadedLevelName);
		Assert.Equal(GameManager.Type.TYPE_ENDLESS, GameManager.GameType);
		// Endless mode sets paddle steering and clears any chosen level.
		Assert.Equal(GameManager.Steer.PADDLE, GameManager.SteerMode);
		Assert.Null(GameManager.Level);
		Application.LoadLevel("mode_selection_hd");
		Play.Do("wait 0.1", "press back_button", "wait 0.1");
		Assert.Equal("main_menu_hd", Application.loadedLevelName);
	}

	[Fact]
	public void CjkLocalesReplaceTheLabelsWithTextsInTheCjkFont() {
		// Under a CJK locale the plain label is turned off and its _txt text mesh shows the
		// localized text in the CJK font at scale 0.6.
		Play.ToMainMenu(hd: false, language: SystemLanguage.Japanese);
		Assert.False(Play.Find("main_play_label").activeSelf);
		tk2dTextMesh play = Play.Find("main_play_label_txt").GetComponent<tk2dTextMesh>();
		Assert.Equal(LocaleManager.GetText("play"), play.Shown);
		// This keeps the equality above from passing on two empty strings.
		Assert.NotEqual("", play.Shown);
		Assert.Same(FontManager.CJK_FONT_DATA, play.font);
		Assert.Equal(0.6f, play.scale.x);
		Play.Do("press play_button", "wait 0.1");
		Assert.Null(GameObject.Find("game_modes_label"));
		Assert.Equal(LocaleManager.GetText("endless_mode"), Play.Shown("endless_mode_text"));

		Play.ToMainMenu(language: SystemLanguage.Korean);
		Assert.Equal(0.6f, Play.Find("main_about_label_txt").GetComponent<tk2dTextMesh>().scale.x);
		Assert.Equal("kr", LocaleManager.LOCALE);

		// The campaign level menu's texts, with the level's numbers in them.
		GameManager.GameType = GameManager.Type.TYPE_LEVEL;
		// The level is set directly before loading the game scene, so the intro menu reads level
		// 13's data.
		GameManager.Level = LevelDictionary.GetLevel(13, GameUtils.EpisodeType.VILLAGE);
		Application.LoadLevel("village_game_hd");
		Play.Do("wait 0.1");
		// The expected texts carry the level number 13 and the goal's numbers 3 and 90.
		Assert.Equal("레벨 13", Play.Shown("level_intro_menu/level_txt"));
		Assert.Equal("콤보를 3번 하세요 (제한 90초)", Play.Shown("level_intro_menu/goal_txt"));
		Assert.Same(FontManager.CJK_FONT_DATA, Play.Find("level_intro_menu/goal_txt").GetComponent<tk2dTextMesh>().font);
	}

	[Fact]
	public void LocalizationXmlErrorsAreNotSwallowed() {
		// With LOCALE "en" the loader reads the t entries whose id is "en".
		LocaleManager.LOCALE = "en";
		// A text with no entry for the current locale, a duplicate text id and an unclosed root
		// each throw instead of loading.
		Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => LocaleManager.LoadTexts(new TextAsset("<texts><text id=\"a\"><t id=\"de\">x</t></text></texts>")));
		Assert.Throws<System.ArgumentException>(() => LocaleManager.LoadTexts(new TextAsset("<texts><text id=\"a\"><t id=\"en\">x</t></text><text id=\"a\"><t id=\"en\">y</t></text></texts>")));
		Assert.Throws<XmlException>(() => LocaleManager.LoadTexts(new TextAsset("<texts>")));
		LocaleManager.LoadTexts(new TextAsset("<texts><text id=\"a\"><t id=\"en\">x</t></text></texts>"));
		// An unknown id throws rather than returning a fallback.
		Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => LocaleManager.GetText("b"));
	}

	[Fact]
	public void MenuInterstitialEveryFourthVisitFromTheSecondLaunch() {
		string prefs = Path.GetTempFileName();
		try {
			StandIn.PrefsFile = prefs;
			// First launch: GAME_COUNT is 1 and no interstitial shows.
			Play.Start(freshPrefs: false);
			Play.Do("wait 4");
			Assert.False(Play.Printed("[ad] interstitial gamestart"));

			Play.Start(freshPrefs: false);
			Play.Do("wait 4");
			Assert.Equal(2, GameContstants.GAME_COUNT);
			// This launch's visit plus these four gives five menu visits, each showing banner 7.
			// The counter starts at its threshold from Play.Start, and two of the five visits show
			// an interstitial.
			for (int visit = 2; visit <= 5; visit++) {
				Application.LoadLevel("main_menu_hd");
				Play.Do("wait 0.3");
			}
			Assert.Equal(2, Play.Count("[ad] interstitial gamestart"));
			Assert.Equal(5, Play.Count("[ad] banner 7"));
		} finally {
			File.Delete(prefs);
		}
	}

	[Fact]
	public void TheGameSceneResumesTheMusicShowsTheBannerAndClanksRiseWithPendingHits() {
		Play.ToMainMenu();
		Play.Do("press play_button", "wait 0.1", "press campaign_button", "wait 0.1", "press village/level_item:1", "wait 0.1");
		Assert.True(Play.Printed("[ad] banner closed"));
		Play.ClearOutput();
		Play.Do("press play_button", "wait 0.1");
		// Starting play from the tutorial pauses the theme and then plays it again, in that order.
		Assert.Equal(new[] { "[music] pause game_theme", "[music] play game_theme" }, StandIn.Output.FindAll(l => l.StartsWith("[music]")));
		Assert.True(Play.Printed("[ad] banner 7"));

		ComboManager combo = GameObject.Find("game_manager").GetComponent<ComboManager>();
		Play.ClearOutput();
		// Three combo items at the same time give clank0, clank1 and clank2, each printed with
		// 0.5.
		for (int i = 0; i < 3; i++) {
			combo.AddComboItem(Time.time);
		}
		Assert.Equal(new[] { "[sound] clank0 0.5", "[sound] clank1 0.5", "[sound] clank2 0.5" }, StandIn.Output.FindAll(l => l.StartsWith("[sound]")));
	}
}
