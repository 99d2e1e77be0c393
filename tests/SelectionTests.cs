/*
 * Checks the HD selection screens and the saved-progress rules behind them. It covers the campaign
 * map's locks, stars and pages, the endless episode picker, the tutorial's first page and control
 * choice, and level numbering in PersistentManager and LevelDictionary. Progress is written
 * directly with SaveLevelResults or SaveFloatValue, then the screen is reopened so it reads the
 * new values. The helpers read a sprite's alpha, whether an object is active in the hierarchy, and
 * the _hd scene name.
 */
using UnityEngine;
using Xunit;

public class SelectionTests {

	/// <summary>
	/// The asserts treat alpha 1 as shown and below 1 as dimmed, which marks a locked level or an
	/// unearned star.
	/// </summary>
	private static float Alpha(string path) {
		return Play.Find(path).GetComponent<tk2dSprite>().color.a;
	}

	private static bool Active(string path) {
		return Play.Find(path).activeInHierarchy;
	}

	/// <summary>
	/// Play.Start defaults to the HD scene set, so each expected name gets the _hd suffix.
	/// </summary>
	private static void Scene(string name) {
		Assert.Equal(name + "_hd", Application.loadedLevelName);
	}

	[Fact]
	public void CampaignMapShowsLocksAndStarsPagesAndLoadsLevels() {
		Play.ToMainMenu();
		Play.Do("press play_button", "wait 0.1", "press campaign_button", "wait 0.1");
		Scene("campaign_selection");
		// Map numbers count within each episode, so the last village item reads "20".
		Assert.Equal("20", Play.Shown("village/level_item:20/level_num"));
		// With fresh prefs only village level 1 is lit; village level 2 and forest level 1 are
		// dimmed.
		Assert.Equal(1f, Alpha("village/level_item:1/level_image"));
		Assert.True(Alpha("village/level_item:2/level_image") < 1);
		Assert.True(Alpha("forest/level_item:1/level_image") < 1);
		// Pressing a locked level leaves the map open.
		Play.Do("press village/level_item:2", "wait 0.1");
		Scene("campaign_selection");
		Play.Do("press back_button", "wait 0.1");
		Scene("mode_selection");

		// Saved results: village 1 with 3 stars, village 2 with 1, forest 4 with 2. Reopening the
		// map shows them.
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.VILLAGE, 1, 3);
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.VILLAGE, 2, 1);
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.FOREST, 4, 2);
		Play.Do("press campaign_button", "wait 0.1");
		Assert.Equal(1f, Alpha("village/level_item:1/stars/star3"));
		Assert.Equal(1f, Alpha("village/level_item:2/stars/star1"));
		Assert.True(Alpha("village/level_item:2/stars/star2") < 1);
		// Finishing level 2 lights level 3, though it has no stars yet.
		Assert.Equal(1f, Alpha("village/level_item:3/level_image"));
		Assert.True(Alpha("village/level_item:3/stars/star1") < 1);
		// The left arrow is hidden on the first page; after a 0.7 second slide right it appears.
		Assert.False(Active("arrow_left"));
		Play.Do("press arrow_right", "wait 0.7");
		Assert.True(Active("arrow_left"));
		// Forest map item 5 is reachable because forest 4 is saved, and it loads level 25 (20
		// village levels plus 5).
		Play.Do("press forest/level_item:5", "wait 0.1");
		Scene("forrest_game");
		Assert.Equal(25, GameManager.Level.LevelNum);

		Application.LoadLevel("campaign_selection_hd");
		// Village map item 1 loads the tutorial scene rather than the village game.
		Play.Do("wait 0.1", "press arrow_left", "wait 0.7", "press village/level_item:1", "wait 0.1");
		Scene("tutorial");
		Assert.Equal(1, GameManager.Level.LevelNum);
		Application.LoadLevel("campaign_selection_hd");
		// The "back" command on the map goes to mode selection, as back_button does.
		Play.Do("wait 0.1", "back", "wait 0.1");
		Scene("mode_selection");
	}

	[Fact]
	public void EndlessPickerOpensWithTheVillageCampaignAndLoadsTheTutorial() {
		Play.ToMainMenu();
		// With fresh prefs, the village endless entry shows its unlocked text and no best score.
		Play.Do("press play_button", "wait 0.1", "press endless_button", "wait 0.1", "press village_play_button", "wait 0.1");
		Scene("episode_selection");
		Assert.True(Active("village_endless_unlocked_text"));
		Assert.False(Active("village_best_score_text"));

		// Village and forest are completed through level 19, with a forest best score of 1234 and
		// gravity 7. SetupEndlessAchievements then recomputes the endless unlocks.
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.VILLAGE, 19, 3);
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.FOREST, 19, 1);
		PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_FORREST_BEST_SCORE_PARAM, 1234, true);
		PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_FORREST_BEST_GRAVITY_PARAM, 7, true);
		PersistentManager.SetupEndlessAchievements();
		Play.Do("press back_button", "wait 0.1");
		Scene("mode_selection");
		Play.Do("press endless_button", "wait 0.1");
		Assert.False(Active("village_lock"));
		Assert.Equal("0", Play.Shown("village_best_score_value"));
		Assert.Equal("1234", Play.Shown("forrest_best_score_value"));
		Assert.Equal("7", Play.Shown("forrest_gravity_level_value"));
		Assert.False(Active("forrest_lock_text"));
		// Volcano stays locked, so pressing its play button below keeps the picker open.
		Assert.True(Active("volcano_lock_text"));
		Assert.False(Active("volcano_best_score_text"));
		Play.Do("press arrow_right", "wait 0.7", "press arrow_right", "wait 0.7", "press volcano_play_button", "wait 0.1");
		Scene("episode_selection");
		// The forest endless entry loads the tutorial with Episode set to FOREST.
		Play.Do("press arrow_left", "wait 0.7", "press forrest_play_button", "wait 0.1");
		Scene("tutorial");
		Assert.Equal(GameUtils.EpisodeType.FOREST, GameManager.Episode);
	}

	[Fact]
	public void TutorialStartsOnTheControlChoiceOrPageOneAndPlays() {
		Play.ToMainMenu();
		// Saving village 4 before navigating unlocks map item 5. Its tutorial skips the control
		// choice and opens on the paddle page, with the slides at x -800.
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.VILLAGE, 4, 3);
		Play.Do("press play_button", "wait 0.1", "press campaign_button", "wait 0.1", "press village/level_item:5", "wait 0.1");
		Assert.False(Active("choose_controls"));
		Assert.False(Active("tutorial_1_touch"));
		Assert.True(Active("tutorial_1_paddle"));
		Assert.Equal(-800f, Play.Find("tutorial_slides").transform.localPosition.x);
		Play.Do("back", "wait 0.1");
		Scene("campaign_selection");

		// Completing village 19 opens the village endless entry, whose tutorial starts on the
		// control choice with TOUCH steering.
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.VILLAGE, 19, 3);
		Play.Do("press back_button", "wait 0.1", "press endless_button", "wait 0.1", "press village_play_button", "wait 0.1");
		Play.Do("press back_button", "wait 0.1");
		Scene("episode_selection");
		Play.Do("press village_play_button", "wait 0.1");
		Assert.Equal(GameManager.Steer.TOUCH, GameManager.SteerMode);
		Assert.True(Active("on_left"));
		Assert.False(Active("on_right"));
		// After paddle is picked, three next presses leave the button visible. The fourth hides it
		// with the slides at -3200 (four steps of -800).
		Play.Do("press paddle_button", "press next_button", "wait 1.1", "press next_button", "wait 1.1", "press next_button", "wait 1.1");
		Assert.True(Active("next_button"));
		Play.Do("press next_button", "wait 1.1");
		Assert.False(Active("next_button"));
		Assert.False(Active("tutorial_1_touch"));
		Assert.Equal(-3200f, Play.Find("tutorial_slides").transform.localPosition.x);
		// Play pauses the theme and loads the village game with the paddle choice kept.
		Play.Do("press play_button", "wait 0.1");
		Assert.True(Play.Printed("[music] pause game_theme"));
		Scene("village_game");
		Assert.Equal(GameManager.Steer.PADDLE, GameManager.SteerMode);
	}

	[Fact]
	public void LevelLocksResultsAndEndlessUnlocksFollowTheSavedProgress() {
		// Fresh locks: village opens at level 1 and forest reads -1. There are no results yet, and
		// the endless village and forest locks read -1 and 0.
		Play.Start();
		Assert.Equal(1, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.VILLAGE));
		Assert.Equal(-1, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.FOREST));
		Assert.Null(PersistentManager.GetLevelResults(GameUtils.EpisodeType.VILLAGE, 1));
		Assert.Equal(-1, PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_VILLAGE_LOCK_PARAM));
		Assert.Equal(0, PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_FORREST_LOCK_PARAM));

		// A lower score for the same level keeps the best, 2 stars. Finishing level 3 sets the
		// village lock to 4 even with level 2 unsaved.
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.VILLAGE, 3, 2);
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.VILLAGE, 3, 1);
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.VILLAGE, 1, 3);
		Assert.Equal(2, PersistentManager.GetLevelResults(GameUtils.EpisodeType.VILLAGE, 3).Stars);
		Assert.Equal(4, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.VILLAGE));
		// Finishing village 20 opens forest at level 1.
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.VILLAGE, 20, 1);
		Assert.Equal(1, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.FOREST));
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.FOREST, 19, 1);
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.FOREST, 20, 1);
		// Finishing forest 20 leaves its lock at 20, not 21, and opens volcano at 1.
		Assert.Equal(20, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.FOREST));
		Assert.Equal(1, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.VOLCANO));

		// SetupEndlessAchievements sets the forest endless lock to 1 and its unlocked flag;
		// volcano stays at 0.
		PersistentManager.SetupEndlessAchievements();
		Assert.Equal(1, PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_FORREST_LOCK_PARAM));
		Assert.True(PersistentManager.ENDLESS_FORREST_UNLOCKED);
		Assert.Equal(0, PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_VOLCANO_LOCK_PARAM));
		Assert.False(PersistentManager.ENDLESS_VOLCANO_UNLOCKED);
	}

	[Fact]
	public void MapNumbersCountPerEpisodeAndNextLevelsRunOn() {
		// GetLevel maps an episode's map number to a global LevelNum with 20 per episode: forest 5
		// is 25 and volcano 20 is 60. GetNextLevel after village 20 runs on to level 21 in forest.
		Play.Start();
		Assert.Equal(1, LevelDictionary.GetLevel(1, GameUtils.EpisodeType.VILLAGE).LevelNum);
		Level forest5 = LevelDictionary.GetLevel(5, GameUtils.EpisodeType.FOREST);
		Assert.Equal(25, forest5.LevelNum);
		Assert.Equal(GameUtils.EpisodeType.FOREST, forest5.Episode);
		Assert.Equal(60, LevelDictionary.GetLevel(20, GameUtils.EpisodeType.VOLCANO).LevelNum);
		Level next = LevelDictionary.GetNextLevel(20, GameUtils.EpisodeType.VILLAGE);
		Assert.Equal(21, next.LevelNum);
		Assert.Equal(GameUtils.EpisodeType.FOREST, next.Episode);
	}
}
