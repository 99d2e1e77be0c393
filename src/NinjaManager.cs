using UnityEngine;

public class NinjaManager : MonoBehaviour {

	public bool noMaterial = true;

	public bool Drunk;

	public bool GravityOff;

	public void Tapped(Vector3 position) {
	}

	public void QueueForce(Vector3 force) {
	}

	public float UpdateForce() {
		return GameContstants.FORCE_VALUE_;
	}

	public void DestroyNinja() {
	}
}
