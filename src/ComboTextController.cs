using UnityEngine;

/// <summary>
/// A combo (or bonus) text with its points: shown, rises for a while, then destroys itself.
/// </summary>
public class ComboTextController : MonoBehaviour {

	// How far (screen units) and how long (seconds) the text rises.
	private static float RISE = 150.0f;
	private static float RISE_TIME = 1.5f;

	private int _points;

	private string _comboText;

	public int Points {
		get { return _points; }
		set { _points = value; }
	}

	public string ComboText {
		get { return _comboText; }
		set { _comboText = value; }
	}

	void Start() {
		Show("combo_label", ComboText);
		Show("combo_points", "+" + Points);
		iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y + PortingHelper.Y_Proportional(RISE),
		                                      "time", RISE_TIME,
		                                      "oncomplete", "Risen"));
	}

	private void Show(string child, string text) {
		tk2dTextMesh mesh = GameUtils.FindChild(gameObject, child, false).GetComponent<tk2dTextMesh>();
		if (LocaleManager.NON_DEFAULT) {
			mesh.font = FontManager.CJK_FONT_DATA;
		}
		mesh.text = text;
		mesh.Commit();
	}

	private void Risen() {
		Destroy(gameObject);
	}
}
