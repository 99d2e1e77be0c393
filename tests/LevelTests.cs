/*
 * Runs campaign levels end to end. ToLevel sets the static GameManager type and level and the
 * focused episode. It then loads the episode's game scene and returns that scene's GameManager.
 * PlayToNinja presses the intro's play button and waits for the first ninja. The tests check intro
 * texts, tips, win and loss screens, stars, saved results, unlocks, replay, and where the next
 * button leads. Each test calls Play.ToMainMenu before its first ToLevel.
 */
using UnityEngine;
using Xunit;

public class LevelTests {

	/// <summary>
	/// The array is indexed by the episode's integer value, so its order must follow
	/// GameUtils.EpisodeType.
	/// </summary>
	private static readonly string[] GameScenes = { "village_game", "forrest_game", "volcano_game" };

	/// <summary>
	/// Loads the level's game scene as the map does (timeLimit &gt; 0 shortens it).
	/// </summary>
	private static GameManager ToLevel(GameUtils.EpisodeType episode, int levelNum, float timeLimit = 0) {
		GameManager.GameType = GameManager.Type.TYPE_LEVEL;
		GameManager.Level = LevelDictionary.GetLevel(levelNum, episode);
		// A timeLimit of 0 keeps the level's own limit. Otherwise it is written onto the Level
		// object just fetched.
		if (timeLimit > 0) {
			GameManager.Level.TimeLimit = timeLimit;
		}
		CampaignSelectionManager.episodeOnFocus = episode;
		Application.LoadLevel(PortingHelper.GetLevelId(GameScenes[(int) episode]));
		Play.Do("wait 0.1");
		return GameObject.Find("game_manager").GetComponent<GameManager>();
	}

	/// <summary>
	/// Play, then the gravity text until the ninja is there.
	/// </summary>
	private static void PlayToNinja() {
		// 2.4 s covers the gravity text until the ninja is there, which the assert then checks.
		Play.Do("press level_intro_menu/btn_play", "wait 2.4");
		Assert.NotNull(Play.Find("ninja"));
	}

	private static bool Active(string path) {
		return Play.Find(path).activeInHierarchy;
	}

	[Fact]
	public void APointsLevelIsWonWithStarsShownOnTheMap() {
		Play.ToMainMenu();
		GameManager gm = ToLevel(GameUtils.EpisodeType.VILLAGE, 1);
		Assert.Equal("LEVEL 1", Play.Shown("level_intro_menu/level_txt"));
		Assert.Equal("Collect 30 points", Play.Shown("level_intro_menu/goal_txt"));
		PlayToNinja();
		Assert.Null(Play.Find("level_intro_menu"));
		Assert.True(Active("tip_menu/touch_tip"));
		Assert.False(Active("tip_menu/spikes_tip"));
		Play.Do("wait 1");
		// Until the first tap the ninja hangs still, with the touch tip showing. A tap lifts it
		// and removes the tip.
		float y = Play.Find("ninja").transform.position.y;
		Play.Do("wait 1");
		Assert.Equal(y, Play.Find("ninja").transform.position.y);
		Play.Do("tap ninja", "wait 0.6");
		Assert.True(Play.Find("ninja").transform.position.y > y);
		Assert.Null(Play.Find("tip_menu"));
		Assert.Equal(-900, Play.Find("village_spikes").transform.localPosition.y);

		// 30 points meets the level's goal of collecting 30 points, which earns 3 stars.
		gm.ValuesCollected(30, LevelDef.Collect.POINTS);
		Play.Do("wait 0.6");
		Assert.True(Active("level_end_menu/success_txt"));
		Assert.True(Active("level_end_menu/star_3"));
		Assert.True(Play.Printed("[sound] star 1"));
		Play.Do("press level_end_menu/btn_menu", "wait 0.1");
		// On the map, level 1 shows 3 stars, level 2 is unlocked and level 3 stays locked.
		LevelItemController[] items = Play.Find("episodes/village").GetComponentsInChildren<LevelItemController>();
		Assert.Equal(3, items[0].StarsNum);
		Assert.False(items[1].Locked);
		Assert.True(items[2].Locked);
	}

	[Fact]
	public void ShurikensAreSurvivedOnlyWithJumpsAndPointsAndALossReplays() {
		Play.ToMainMenu();
		// The 2 s limit shortens level 8 so that running out of time takes two waits.
		GameManager gm = ToLevel(GameUtils.EpisodeType.VILLAGE, 8, 2);
		Assert.Equal("Survive the shurikens for 2 s", Play.Shown("level_intro_menu/goal_txt"));
		PlayToNinja();
		// The HUD counts the time limit down from the ninja's spawn.
		Assert.Equal("2", Play.Shown("hud_time"));
		Play.Do("wait 1");
		Assert.Equal("1", Play.Shown("hud_time"));
		Assert.Null(Play.Find("level_end_menu"));
		Play.Do("wait 1");
		// With no tap and no points by the limit the level is lost. No star shows, no next button
		// appears, and nothing is saved.
		Assert.True(Active("level_end_menu/failure_txt"));
		Assert.False(Active("level_end_menu/success_txt"));
		Assert.False(Active("level_end_menu/star_1"));
		Play.Do("wait 0.1");
		Assert.Null(Play.Find("level_end_menu/btn_next"));
		Assert.Null(PersistentManager.GetLevelResults(GameUtils.EpisodeType.VILLAGE, 8));

		// Replay goes straight back into the round, without the intro menu.
		Play.Do("press level_end_menu/btn_replay", "wait 0.6");
		Assert.Null(Play.Find("level_end_menu"));
		Assert.Null(Play.Find("level_intro_menu"));
		Play.Do("wait 1.8");
		Assert.Equal(-900, Play.Find("village_spikes").transform.localPosition.y);
		Play.Do("tap ninja");
		// With one tap and 10 points before the limit, the same level counts as survived.
		gm.GetHudManager().PointsToAppend = 10;
		Play.Do("wait 0.6");
		Assert.True(Play.Find("village_spikes").transform.position.y > 0);
		Assert.Null(Play.Find("level_end_menu"));
		Play.Do("wait 1.5");
		Assert.True(Active("level_end_menu/success_txt"));
		Assert.NotNull(Play.Find("level_end_menu/btn_next"));
		// TimeIsUp is logged once per attempt, so twice.
		Assert.Equal(2, Play.Count("[log] !!!! TimeIsUp !!!!!"));
	}

	[Fact]
	public void LevelFortyFourThrowsObstaclesFromItsStart() {
		Play.ToMainMenu();
		// The volcano's fourth level is level 44 overall, with twenty levels per episode as the
		// last test shows.
		ToLevel(GameUtils.EpisodeType.VOLCANO, 4);
		PlayToNinja();
		Play.Do("wait 10.1");
		Assert.NotNull(Play.Find("obstacle"));
	}

	[Fact]
	public void NextLevelAfterTwentyGoesToTheForestMapAndAfterSixtyToTheMainMenu() {
		Play.ToMainMenu();
		GameManager gm = ToLevel(GameUtils.EpisodeType.VILLAGE, 20);
		PlayToNinja();
		// 200 points win village level 20. The next button then opens the campaign map on the
		// forest, whose first level is open.
		gm.ValuesCollected(200, LevelDef.Collect.POINTS);
		Play.Do("press level_end_menu/btn_next", "wait 0.1");
		Assert.StartsWith("campaign_selection", Application.loadedLevelName);
		Assert.Equal(GameUtils.EpisodeType.FOREST, CampaignSelectionManager.episodeOnFocus);
		Assert.Equal(1, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.FOREST));

		// ToLevel loads straight from the map here. Volcano level 20 is the last, so next leads to
		// the main menu.
		gm = ToLevel(GameUtils.EpisodeType.VOLCANO, 20);
		PlayToNinja();
		gm.ValuesCollected(400, LevelDef.Collect.POINTS);
		Play.Do("press level_end_menu/btn_next", "wait 0.1");
		Assert.StartsWith("main_menu", Application.loadedLevelName);
	}
}
