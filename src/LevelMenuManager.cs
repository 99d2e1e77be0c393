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

	public LevelMenu LevelMenuType;

	public bool Success;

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
			SetText("level_txt", "LEVEL " + mapLevelNum);
			SetText("goal_txt", GoalText(level));
			if (LocaleManager.NON_DEFAULT) {
				LocaleManager.SetText(GameUtils.FindChild(gameObject, "play_txt"), "play", true, isHd ? 0.8f : 0.6f);
			}
		} else {
			GameUtils.FindChild(gameObject, "success_txt").active = Success;
			GameUtils.FindChild(gameObject, "failure_txt").active = !Success;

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
	/// The level's goal in plain English: what to collect or survive, and the time limit.
	/// </summary>
	private static string GoalText(Level level) {
		string goal = "";
		if (level.CollectType == LevelDef.Collect.POINTS) {
			goal = "Collect " + level.ValuesToCollect + " points";
		} else if (level.CollectType == LevelDef.Collect.COMBOS) {
			goal = "Make " + level.ValuesToCollect + " combos";
		} else if (level.CollectType == LevelDef.Collect.ALL_ITEMS) {
			goal = "Collect all " + level.ValuesToCollect + " items";
		} else if (level.SurviveType == LevelDef.Survive.FANS) {
			goal = "Ride " + level.FanActivationsNum + " fans";
		}

		if (level.SurviveType == LevelDef.Survive.SHURIKENS) {
			return "Survive the shurikens for " + level.TimeLimit + " s";
		}
		if (level.TimeLimit > 0) {
			goal += " in " + level.TimeLimit + " s";
		}
		return goal;
	}

	private void SetText(string childName, string text) {
		tk2dTextMesh textMesh = GameUtils.FindChild(gameObject, childName).GetComponent<tk2dTextMesh>();
		textMesh.text = text;
		textMesh.Commit();
	}
}
