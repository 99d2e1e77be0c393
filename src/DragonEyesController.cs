using UnityEngine;

public class DragonEyesController : MonoBehaviour, INinjaListener {

	public void NinjaHit() {
	}

	public void NinjaImpaled() {
	}

	public void NinjaDestroyed() {
	}

	public void NinjaSpawned() {
	}
}
