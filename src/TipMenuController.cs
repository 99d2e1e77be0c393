using UnityEngine;

public class TipMenuController : MonoBehaviour {

	public enum Tip {
		TOUCH,
		SPIKES,
		PADDLE,
		LANTERN
	}

	public Tip TipType;

	public void Show() {
	}

	public void MoveAwayAndDestroy() {
	}
}
