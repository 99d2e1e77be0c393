using UnityEngine;

/// <summary>
/// The game HUD: points (PointsToAppend flows into Points over a short time), lives, the gravity
/// level and, in campaign rounds with a time limit, the time left, counted from the ninja's spawn.
/// </summary>
public class HudManager : MonoBehaviour, INinjaListener {

	// Points a second that move from PointsToAppend into Points.
	private static float APPEND_SPEED = 500.0f;

	private int _lifes;

	private float _points;

	private float _pointsToAppend;

	/// <summary>
	/// The GameManager's gravity level, kept in step every frame.
	/// </summary>
	private int _gravityLevel;

	private bool _gameOver;

	public int Lifes {
		get { return _lifes; }
		set { _lifes = value; }
	}

	public float Points {
		get { return _points; }
		set { _points = value; }
	}

	public float PointsToAppend {
		get { return _pointsToAppend; }
		set { _pointsToAppend = value; }
	}

	public int GravityLevel {
		get { return _gravityLevel; }
		set { _gravityLevel = value; }
	}

	public bool GameOver {
		get { return _gameOver; }
		set { _gameOver = value; }
	}

	private GameManager manager;

	private float timeLeft;

	private bool countingTime;

	void Awake() {
		manager = GameObject.Find("game_manager").GetComponent<GameManager>();
	}

	public void ResetHud() {
		Points = 0;
		PointsToAppend = 0;
		GameOver = false;
		countingTime = false;
		timeLeft = GameManager.GameType == GameManager.Type.TYPE_LEVEL ? GameManager.Level.TimeLimit : 0;
		ShowValues();
	}

	public GameManager GetManager() {
		return manager;
	}

	void Update() {
		float step = Mathf.Min(PointsToAppend, APPEND_SPEED * Time.deltaTime);
		PointsToAppend -= step;
		Points += step;
		GravityLevel = manager.GravityLevel;

		if (countingTime && !GameOver) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				timeLeft = 0;
				countingTime = false;
				manager.TimeIsUp();
			}
		}
		ShowValues();
	}

	private void ShowValues() {
		Show("hud_points", "" + Mathf.Round(Points));
		Show("hud_lifes", "" + Mathf.Max(Lifes, 0));
		Show("hud_gravity", "" + GravityLevel);
		Show("hud_time", timeLeft > 0 ? "" + Mathf.Round(timeLeft) : "");
	}

	private void Show(string child, string text) {
		tk2dTextMesh mesh = GameUtils.FindChild(gameObject, child, false).GetComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.Commit();
	}

	public void NinjaHit() {
	}

	public void NinjaImpaled() {
	}

	public void NinjaDestroyed() {
	}

	/// <summary>
	/// The time limit counts from the first spawn (0 is none).
	/// </summary>
	public void NinjaSpawned() {
		countingTime = timeLeft > 0;
	}
}
