using UnityEngine;

public class NinjaManager : MonoBehaviour {

	public bool noMaterial = true;

	public bool Drunk;

	public bool GravityOff;

	public bool Heavy;

	public bool Armored;

	/// <summary>Starts a bubble's action on the ninja for the given time; ARMOR lasts until the
	/// next hit.</summary>
	public void StartAction(ItemInBubbleWithActionController.ItemType type, float seconds) {
	}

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
