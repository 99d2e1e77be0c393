using UnityEngine;

public class HudManager : MonoBehaviour, INinjaListener {

	public int Lifes;

	public float Points;

	public float PointsToAppend;

	public int GravityLevel;

	public bool GameOver;

	public void ResetHud() {
	}

	public GameManager GetManager() {
		return null;
	}

	public void NinjaHit() {
	}

	public void NinjaImpaled() {
	}

	public void NinjaDestroyed() {
	}

	public void NinjaSpawned() {
	}
}
