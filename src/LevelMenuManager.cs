using UnityEngine;

/// <summary>
/// The campaign level menus: the intro (level number, goal, play) and the end menu (success with
/// stars, or failure). Both slide in to the screen centre; their buttons send to game_manager.
/// </summary>
public class LevelMenuManager : MonoBehaviour {

	public enum LevelMenu {
		INTRO,
		OUTRO
	}

	private LevelMenu _levelMenuType;

	private bool _success;

	public LevelMenu LevelMenuType {
		get { return _levelMenuType; }
		set { _levelMenuType = value; }
	}

	public bool Success {
		get { return _success; }
		set { _success = value; }
	}

	private static float SLIDE_TIME = 0.5f;
	private static int MAX_STARS = 3;

	private bool shown;

	void Awake() {
		GameUtils.AssignTargetToButtons(gameObject, GameObject.Find("game_manager"));
	}

	/// <summary>
	/// A replay builds an intro menu that is never shown: it goes at its first frame.
	/// </summary>
	void Start() {
		if (!shown) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Called right after Instantiate. On success the stars are the lives left (1-3) and the result
	/// is saved, which opens the next level.
	/// </summary>
	public void Show() {
		shown = true;
		Level level = GameManager.Level;
		int mapLevelNum = (level.LevelNum - 1) % 20 + 1;
		bool isHd = PortingHelper.isHD();

		if (LevelMenuType == LevelMenu.INTRO) {
			SetText("level_txt", Text("level_number", mapLevelNum), isHd ? 0.8f : 0.6f);
			SetText("goal_txt", GoalText(level), isHd ? 0.5f : 0.35f);
			if (LocaleManager.NON_DEFAULT) {
				LocaleManager.SetText(GameUtils.FindChild(gameObject, "play_txt"), "play", true, isHd ? 0.8f : 0.6f);
			}
		} else {
			GameUtils.FindChild(gameObject, "success_txt").active = Success;
			GameUtils.FindChild(gameObject, "failure_txt").active = !Success;
			if (LocaleManager.NON_DEFAULT) {
				LocaleManager.SetText(GameUtils.FindChild(gameObject, "success_txt"), "level_complete", true, isHd ? 0.8f : 0.6f);
				LocaleManager.SetText(GameUtils.FindChild(gameObject, "failure_txt"), "level_failed", true, isHd ? 0.8f : 0.6f);
			}

			int stars = 0;
			if (Success) {
				GameObject gameManager = GameObject.Find("game_manager");
				stars = Mathf.Clamp(gameManager.GetComponent<GameManager>().GetHudManager().Lifes, 1, MAX_STARS);
				IngameMusicStore musicStore = gameManager.GetComponent<IngameMusicStore>();
				MusicManager.GetInstance().PlayIngameSound(musicStore.GetClip(IngameMusicStore.IngameSoundType.STAR), 1);
				PersistentManager.SaveLevelResults(level.Episode, mapLevelNum, stars);
				if (LocaleManager.NON_DEFAULT) {
					LocaleManager.SetText(GameUtils.FindChild(gameObject, "next_txt"), "next", true, isHd ? 0.8f : 0.6f);
				}
			}
			for (int i = 1; i <= MAX_STARS; i++) {
				GameUtils.FindChild(gameObject, "star_" + i).active = i <= stars;
			}
		}

		transform.position = new Vector3(GScreen.width * 2, GScreen.height / 2, 0);
		iTween.MoveTo(gameObject, iTween.Hash("x", GScreen.width / 2, "y", GScreen.height / 2, "time", SLIDE_TIME));
	}

	public void MoveAwayAndDestroy() {
		iTween.MoveTo(gameObject, iTween.Hash("x", -GScreen.width, "time", SLIDE_TIME, "oncomplete", "MovedAway"));
	}

	private void MovedAway() {
		Destroy(gameObject);
	}

	/// <summary>
	/// A lost level cannot go on to the next one.
	/// </summary>
	public void RemoveNextButton() {
		Destroy(GameUtils.FindChild(gameObject, "btn_next"));
	}

	/// <summary>
	/// The level's goal in the locale's words: what to collect or survive, and the time limit.
	/// </summary>
	private static string GoalText(Level level) {
		string goal = "";
		if (level.CollectType == LevelDef.Collect.POINTS) {
			goal = Text("goal_points", level.ValuesToCollect);
		} else if (level.CollectType == LevelDef.Collect.COMBOS) {
			goal = Text("goal_combos", level.ValuesToCollect);
		} else if (level.CollectType == LevelDef.Collect.ALL_ITEMS) {
			goal = Text("goal_all_items", level.ValuesToCollect);
		} else if (level.SurviveType == LevelDef.Survive.FANS) {
			goal = Text("goal_fans", level.FanActivationsNum);
		}

		if (level.SurviveType == LevelDef.Survive.SHURIKENS) {
			return Text("goal_shurikens", level.TimeLimit);
		}
		if (level.TimeLimit > 0) {
			goal = string.Format(LocaleManager.GetText("goal_time"), goal, level.TimeLimit);
		}
		return goal;
	}

	/// <summary>
	/// The text of that id with the number filled in.
	/// </summary>
	private static string Text(string id, float number) {
		return string.Format(LocaleManager.GetText(id), number);
	}

	/// <summary>
	/// A text filled with the level's numbers; a non-default locale shows it in the CJK font at
	/// that scale, as LocaleManager.SetText does for a text id.
	/// </summary>
	private void SetText(string childName, string text, float fontScale) {
		tk2dTextMesh textMesh = GameUtils.FindChild(gameObject, childName).GetComponent<tk2dTextMesh>();
		if (LocaleManager.NON_DEFAULT) {
			textMesh.font = FontManager.CJK_FONT_DATA;
			textMesh.scale = new Vector3(fontScale, fontScale, fontScale);
		}
		textMesh.text = text;
		textMesh.Commit();
	}
}
