using UnityEngine;

/// <summary>
/// A drifting cloud or floe: crosses the screen at ObjectY and ObjectSpeed, and once off the far
/// side lets the DecoManager give it new values and place it again.
/// </summary>
public class DecoMovingObjectController : MonoBehaviour {

	public float ObjectWidth;

	/// <summary>Moving left (entering from the right side).</summary>
	public bool Left;

	public float ObjectY;

	public float ObjectSpeed;

	public DecoManager.MovingDecoType Type;

	private DecoManager decoManager;

	void Start() {
		decoManager = GameObject.Find("game_manager").GetComponent<DecoManager>();
		PreSetPosition();
	}

	/// <summary>Just off the side it enters from, at ObjectY.</summary>
	public void PreSetPosition() {
		float x = Left ? GScreen.width + ObjectWidth / 2 : -ObjectWidth / 2;
		transform.position = new Vector3(x, ObjectY, transform.position.z);
	}

	void Update() {
		transform.Translate((Left ? Vector3.left : Vector3.right) * ObjectSpeed * Time.deltaTime);
		float x = transform.position.x;
		if ((Left && x < -ObjectWidth / 2) || (!Left && x > GScreen.width + ObjectWidth / 2)) {
			decoManager.DecoMoved(this, Type);
		}
	}
}
