using UnityEngine;

/// <summary>
/// The game over menu: the round's score counted up from 0, its gravity level and the episode's
/// stored bests (saved first).
/// </summary>
public class GameOverManager : MonoBehaviour {

	// Seconds the score takes to count up.
	private static float COUNT_TIME = 1.0f;

	private HudManager hudManager;

	private float roundPoints;

	private float shownPoints;

	private bool counting;

	void Awake() {
		hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
		LocaleManager.SetTextForChild(gameObject, "best_score_label", "best_score", true);
		LocaleManager.SetTextForChild(gameObject, "gravity_level_label", "gravity_level", true);
	}

	public void ResetGameOverMenu() {
		counting = false;
		shownPoints = 0;
		Show("score_text", "0");
	}

	/// <summary>
	/// Saves the round's points and gravity level, then shows them with the bests.
	/// </summary>
	public void SetupHighs() {
		hudManager.GetManager().SavePointsAndGravity();
		roundPoints = hudManager.Points + hudManager.PointsToAppend;

		string scoreParam = PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM;
		string gravityParam = PersistentManager.ENDLESS_VILLAGE_BEST_GRAVITY_PARAM;
		if (GameManager.isForrest()) {
			scoreParam = PersistentManager.ENDLESS_FORREST_BEST_SCORE_PARAM;
			gravityParam = PersistentManager.ENDLESS_FORREST_BEST_GRAVITY_PARAM;
		} else if (GameManager.isVolcano()) {
			scoreParam = PersistentManager.ENDLESS_VOLCANO_BEST_SCORE_PARAM;
			gravityParam = PersistentManager.ENDLESS_VOLCANO_BEST_GRAVITY_PARAM;
		}
		Show("round_gravity_text", "" + hudManager.GravityLevel);
		Show("best_score_text", "" + PersistentManager.GetBestValue(scoreParam));
		Show("best_gravity_text", "" + PersistentManager.GetBestValue(gravityParam));
	}

	public void StartCounting() {
		shownPoints = 0;
		counting = true;
	}

	void Update() {
		if (!counting) {
			return;
		}
		shownPoints = Mathf.Min(roundPoints, shownPoints + roundPoints * Time.deltaTime / COUNT_TIME);
		counting = shownPoints < roundPoints;
		Show("score_text", "" + Mathf.Round(shownPoints));
	}

	private void Show(string child, string text) {
		tk2dTextMesh mesh = GameUtils.FindChild(gameObject, child, false).GetComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.Commit();
	}
}
