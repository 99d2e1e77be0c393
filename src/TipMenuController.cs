using UnityEngine;

/// <summary>
/// A campaign tip: of its children (touch_tip, spikes_tip, paddle_tip, lantern_tip) only the one
/// for TipType shows. It slides in above the ninja and goes on the first tap.
/// </summary>
public class TipMenuController : MonoBehaviour {

	public enum Tip {
		TOUCH,
		SPIKES,
		PADDLE,
		LANTERN
	}

	private Tip _tipType;

	public Tip TipType {
		get { return _tipType; }
		set { _tipType = value; }
	}

	private static float SLIDE_TIME = 0.5f;
	// Share of the screen height
	private static float TIP_Y = 0.75f;

	// Text ids of the tips, in Tip order
	private static string[] TIP_TEXT_IDS = {"tap_to_jump", "avoid_spikes", "tilt_phone", "tutorial_4_1_1"};

	public void Show() {
		string tipName = TipType.ToString().ToLower() + "_tip";
		foreach (Transform child in transform) {
			child.gameObject.active = child.name == tipName;
		}
		if (LocaleManager.NON_DEFAULT) {
			GameObject tip = GameUtils.FindChild(gameObject, tipName, false);
			LocaleManager.SetTextForChild(tip, "txt", TIP_TEXT_IDS[(int) TipType], true, PortingHelper.isHD() ? 0.5f : 0.35f);
		}

		float y = GScreen.height * TIP_Y;
		transform.position = new Vector3(-GScreen.width, y, 0);
		iTween.MoveTo(gameObject, iTween.Hash("x", GScreen.width / 2, "y", y, "time", SLIDE_TIME));
	}

	public void MoveAwayAndDestroy() {
		iTween.MoveTo(gameObject, iTween.Hash("x", GScreen.width * 2, "time", SLIDE_TIME, "oncomplete", "MovedAway"));
	}

	private void MovedAway() {
		Destroy(gameObject);
	}
}
