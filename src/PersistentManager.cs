using UnityEngine;

/// <summary>
/// Everything the game keeps between runs, stored in PlayerPrefs under plain string keys, plus the
/// flags read from it at start-up.
/// </summary>
public class PersistentManager {

	/// <summary>
	/// What the getters return when nothing is stored.
	/// </summary>
	public static int DEFAULT_PARAM_NO_VALUE = -1;

	public static bool MUSIC_ENABLED = true;
	public static bool SOUND_ENABLED = true;

	public static bool ENDLESS_VILLAGE_UNLOCKED;
	public static bool ENDLESS_FORREST_UNLOCKED;
	public static bool ENDLESS_VOLCANO_UNLOCKED;

	/// <summary>
	/// Endless locks: -1 nothing stored, 0 locked, 1 unlocked.
	/// </summary>
	public static string ENDLESS_VILLAGE_LOCK_PARAM = "endless_village_lock";
	public static string ENDLESS_FORREST_LOCK_PARAM = "endless_forrest_lock";
	public static string ENDLESS_VOLCANO_LOCK_PARAM = "endless_volcano_lock";

	public static string ENDLESS_VILLAGE_BEST_SCORE_PARAM = "endless_village_best_score";
	public static string ENDLESS_FORREST_BEST_SCORE_PARAM = "endless_forrest_best_score";
	public static string ENDLESS_VOLCANO_BEST_SCORE_PARAM = "endless_volcano_best_score";

	public static string ENDLESS_VILLAGE_BEST_GRAVITY_PARAM = "endless_village_best_gravity";
	public static string ENDLESS_FORREST_BEST_GRAVITY_PARAM = "endless_forrest_best_gravity";
	public static string ENDLESS_VOLCANO_BEST_GRAVITY_PARAM = "endless_volcano_best_gravity";

	private static string MUSIC_PARAM = "music";
	private static string SOUND_PARAM = "sound";
	private static string ADS_PARAM = "ads_enabled";
	private static string GAME_COUNT_PARAM = "game_count";
	private static string RATED_PARAM = "rated";
	// Followed by the episode name, e.g. "level_locks_FOREST".
	private static string LEVEL_LOCKS_PARAM = "level_locks_";
	// Followed by the episode name and the map's level number, e.g. "level_stars_FOREST_5".
	private static string LEVEL_STARS_PARAM = "level_stars_";

	private static bool rateMenuShown;

	#region Music and sound

	/// <summary>
	/// Music and sound are on unless 0 is stored.
	/// </summary>
	public static void SetupMusicAndSound() {
		MUSIC_ENABLED = GetMusic() != 0;
		SOUND_ENABLED = GetSound() != 0;
	}

	public static int GetMusic() {
		return PlayerPrefs.GetInt(MUSIC_PARAM, DEFAULT_PARAM_NO_VALUE);
	}

	public static int GetSound() {
		return PlayerPrefs.GetInt(SOUND_PARAM, DEFAULT_PARAM_NO_VALUE);
	}

	/// <summary>
	/// 1 is on, 0 is off.
	/// </summary>
	public static void SaveMusic(int value) {
		PlayerPrefs.SetInt(MUSIC_PARAM, value);
		PlayerPrefs.Save();
		MUSIC_ENABLED = value != 0;
	}

	public static void SaveSound(int value) {
		PlayerPrefs.SetInt(SOUND_PARAM, value);
		PlayerPrefs.Save();
		SOUND_ENABLED = value != 0;
	}

	#endregion

	#region Ads, game count and rating

	public static bool GetAdEnabled() {
		return PlayerPrefs.GetInt(ADS_PARAM, 1) != 0;
	}

	/// <summary>
	/// Called once a launch (splash): counts this start into GameContstants.GAME_COUNT.
	/// </summary>
	public static void IncreaseGameCount() {
		int count = PlayerPrefs.GetInt(GAME_COUNT_PARAM, 0) + 1;
		PlayerPrefs.SetInt(GAME_COUNT_PARAM, count);
		PlayerPrefs.Save();
		GameContstants.GAME_COUNT = count;
	}

	/// <summary>
	/// True at most once a launch, from the third launch on, until the player rated. A true answer
	/// counts as shown.
	/// </summary>
	public static bool ShowRateMenu() {
		if (rateMenuShown || GameContstants.GAME_COUNT < 3 || PlayerPrefs.GetInt(RATED_PARAM, 0) == 1) {
			return false;
		}
		rateMenuShown = true;
		return true;
	}

	public static void SetRated() {
		PlayerPrefs.SetInt(RATED_PARAM, 1);
		PlayerPrefs.Save();
	}

	#endregion

	#region Endless

	/// <summary>
	/// Sets the ENDLESS_*_UNLOCKED flags from the stored locks (1 = unlocked).
	/// </summary>
	public static void SetupEndlessEpisodeLocks() {
		ENDLESS_VILLAGE_UNLOCKED = GetEndlessEpisodeLock(ENDLESS_VILLAGE_LOCK_PARAM) == 1;
		ENDLESS_FORREST_UNLOCKED = GetEndlessEpisodeLock(ENDLESS_FORREST_LOCK_PARAM) == 1;
		ENDLESS_VOLCANO_UNLOCKED = GetEndlessEpisodeLock(ENDLESS_VOLCANO_LOCK_PARAM) == 1;
	}

	/// <summary>
	/// Forest and volcano endless are stored as locked (0) where nothing is stored, and unlocked once
	/// their campaign has all 20 levels open.
	/// </summary>
	public static void SetupEndlessAchievements() {
		if (GetEndlessEpisodeLock(ENDLESS_FORREST_LOCK_PARAM) == DEFAULT_PARAM_NO_VALUE) {
			PlayerPrefs.SetInt(ENDLESS_FORREST_LOCK_PARAM, 0);
		}
		if (GetEndlessEpisodeLock(ENDLESS_VOLCANO_LOCK_PARAM) == DEFAULT_PARAM_NO_VALUE) {
			PlayerPrefs.SetInt(ENDLESS_VOLCANO_LOCK_PARAM, 0);
		}
		PlayerPrefs.Save();

		if (GetEpisodeLevelLocks(GameUtils.EpisodeType.FOREST) >= 20) {
			UnlockEpisode(ENDLESS_FORREST_LOCK_PARAM);
		}
		if (GetEpisodeLevelLocks(GameUtils.EpisodeType.VOLCANO) >= 20) {
			UnlockEpisode(ENDLESS_VOLCANO_LOCK_PARAM);
		}
	}

	public static int GetEndlessEpisodeLock(string lockParam) {
		return PlayerPrefs.GetInt(lockParam, DEFAULT_PARAM_NO_VALUE);
	}

	/// <summary>
	/// Stores the endless lock as unlocked and sets its flag.
	/// </summary>
	public static void UnlockEpisode(string lockParam) {
		PlayerPrefs.SetInt(lockParam, 1);
		PlayerPrefs.Save();

		if (lockParam == ENDLESS_VILLAGE_LOCK_PARAM) {
			ENDLESS_VILLAGE_UNLOCKED = true;
		} else if (lockParam == ENDLESS_FORREST_LOCK_PARAM) {
			ENDLESS_FORREST_UNLOCKED = true;
		} else if (lockParam == ENDLESS_VOLCANO_LOCK_PARAM) {
			ENDLESS_VOLCANO_UNLOCKED = true;
		}
	}

	/// <summary>
	/// A stored best score or gravity level, 0 when none.
	/// </summary>
	public static float GetBestValue(string param) {
		return PlayerPrefs.GetFloat(param, 0);
	}

	/// <summary>
	/// With onlyIfBetter a value not above the stored one is dropped.
	/// </summary>
	public static void SaveFloatValue(string param, float value, bool onlyIfBetter) {
		if (onlyIfBetter && PlayerPrefs.HasKey(param) && value <= PlayerPrefs.GetFloat(param)) {
			return;
		}
		PlayerPrefs.SetFloat(param, value);
		PlayerPrefs.Save();
	}

	#endregion

	#region Campaign

	/// <summary>
	/// How many levels of the episode are open (the map's 1-20). With nothing stored: 1 for the
	/// village, -1 for the others.
	/// </summary>
	public static int GetEpisodeLevelLocks(GameUtils.EpisodeType episode) {
		int noValue = episode == GameUtils.EpisodeType.VILLAGE ? 1 : DEFAULT_PARAM_NO_VALUE;
		return PlayerPrefs.GetInt(LEVEL_LOCKS_PARAM + episode, noValue);
	}

	/// <summary>
	/// levelNum is the map's number within the episode, 1-20. Null for a level not won yet.
	/// </summary>
	public static LevelResults GetLevelResults(GameUtils.EpisodeType episode, int levelNum) {
		string key = LEVEL_STARS_PARAM + episode + "_" + levelNum;
		if (!PlayerPrefs.HasKey(key)) {
			return null;
		}
		LevelResults results = new LevelResults();
		results.Stars = PlayerPrefs.GetInt(key);
		return results;
	}

	/// <summary>
	/// Called on a won level (levelNum 1-20 within the episode): keeps the best stars and opens the
	/// next level; level 20 opens level 1 of the next episode.
	/// </summary>
	public static void SaveLevelResults(GameUtils.EpisodeType episode, int levelNum, int stars) {
		string key = LEVEL_STARS_PARAM + episode + "_" + levelNum;
		if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetInt(key) < stars) {
			PlayerPrefs.SetInt(key, stars);
		}

		if (levelNum < 20) {
			OpenLevels(episode, levelNum + 1);
		} else if (episode == GameUtils.EpisodeType.VILLAGE) {
			OpenLevels(GameUtils.EpisodeType.FOREST, 1);
		} else if (episode == GameUtils.EpisodeType.FOREST) {
			OpenLevels(GameUtils.EpisodeType.VOLCANO, 1);
		}
		PlayerPrefs.Save();
	}

	private static void OpenLevels(GameUtils.EpisodeType episode, int openLevels) {
		if (GetEpisodeLevelLocks(episode) < openLevels) {
			PlayerPrefs.SetInt(LEVEL_LOCKS_PARAM + episode, openLevels);
		}
	}

	#endregion
}
