using UnityEngine;

/// <summary>
/// The village dragon's eyes: while a ninja lives they look toward it, moved from their rest
/// position by at most PortingHelper.GetDragonEyesRange(); otherwise they rest.
/// </summary>
public class DragonEyesController : MonoBehaviour, INinjaListener {

	private Vector3 restPosition;

	private Transform ninja;

	void Awake() {
		restPosition = transform.position;
	}

	void Update() {
		Vector3 offset = Vector3.zero;
		if (ninja != null) {
			Vector3 toNinja = ninja.position - restPosition;
			toNinja.z = 0;
			if (toNinja.magnitude > 0) {
				Vector2 range = PortingHelper.GetDragonEyesRange();
				offset = new Vector3(range.x * toNinja.x / toNinja.magnitude, range.y * toNinja.y / toNinja.magnitude, 0);
			}
		}
		transform.position = restPosition + offset;
	}

	public void NinjaHit() {
	}

	public void NinjaImpaled() {
		ninja = null;
	}

	public void NinjaDestroyed() {
		ninja = null;
	}

	/// <summary>
	/// Called right after GameManager placed the new ninja.
	/// </summary>
	public void NinjaSpawned() {
		ninja = GameObject.Find("ninja(Clone)").transform;
	}
}
