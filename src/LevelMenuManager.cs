using UnityEngine;

public class LevelMenuManager : MonoBehaviour {

	public enum LevelMenu {
		INTRO,
		OUTRO
	}

	public LevelMenu LevelMenuType;

	public bool Success;

	public void Show() {
	}

	public void MoveAwayAndDestroy() {
	}

	public void RemoveNextButton() {
	}
}
