using UnityEngine;

/// <summary>
/// A drifting cloud or floe: crosses the screen at ObjectY and ObjectSpeed, and once off the far
/// side lets the DecoManager give it new values and place it again.
/// </summary>
public class DecoMovingObjectController : MonoBehaviour {

	private float _objectWidth;

	/// <summary>
	/// Moving left (entering from the right side).
	/// </summary>
	private bool _left;

	private float _objectY;

	private float _objectSpeed;

	private DecoManager.MovingDecoType _type;

	public float ObjectWidth {
		get { return _objectWidth; }
		set { _objectWidth = value; }
	}

	public bool Left {
		get { return _left; }
		set { _left = value; }
	}

	public float ObjectY {
		get { return _objectY; }
		set { _objectY = value; }
	}

	public float ObjectSpeed {
		get { return _objectSpeed; }
		set { _objectSpeed = value; }
	}

	public DecoManager.MovingDecoType Type {
		get { return _type; }
		set { _type = value; }
	}

	private DecoManager decoManager;

	void Start() {
		decoManager = GameObject.Find("game_manager").GetComponent<DecoManager>();
		PreSetPosition();
	}

	/// <summary>
	/// Just off the side it enters from, at ObjectY.
	/// </summary>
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
