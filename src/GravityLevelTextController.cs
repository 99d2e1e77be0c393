using UnityEngine;

/// <summary>
/// "GRAVITY LEVEL n": grows in, stays, shrinks away, then tells the GameManager (which spawns the
/// first ninja of a round) and destroys itself.
/// </summary>
public class GravityLevelTextController : MonoBehaviour {

	// Seconds to grow in, to stay and to shrink away.
	private static float IN_TIME = 0.5f;
	private static float STAY_TIME = 1.0f;
	private static float OUT_TIME = 0.3f;

	private int _gravityLevel;

	public int GravityLevel {
		get { return _gravityLevel; }
		set { _gravityLevel = value; }
	}

	void Start() {
		tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
		LocaleManager.SetText(mesh, "gravity_level", false, 0);
		mesh.text += " " + GravityLevel;
		mesh.Commit();

		transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "z", 1,
		                                       "time", IN_TIME,
		                                       "oncomplete", "TextIn"));
	}

	private void TextIn() {
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0,
		                                       "time", OUT_TIME,
		                                       "delay", STAY_TIME,
		                                       "oncomplete", "TextOut"));
	}

	private void TextOut() {
		GameObject.Find("game_manager").GetComponent<GameManager>().GravityLevelTextShown();
		Destroy(gameObject);
	}
}
