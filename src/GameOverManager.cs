using UnityEngine;

public class GameOverManager : MonoBehaviour {

	public void ResetGameOverMenu() {
	}

	public void SetupHighs() {
	}

	public void StartCounting() {
	}
}
