using System.Collections;
using UnityEngine;

/// <summary>
/// The ninja: pushed up by taps (tilted away from the tapped side) and by queued forces, impaled on
/// the spikes, and under the timed actions of the bubbles it pops.
/// </summary>
public class NinjaManager : MonoBehaviour {

	// Seconds the ninja stays on the spikes before it is removed.
	private static float IMPALED_TIME = 0.5f;

	// Share of a tap's push while the ninja is heavy.
	private static float HEAVY_FORCE_FACTOR = 0.6f;

	/// <summary>
	/// True from spawn until the first tap.
	/// </summary>
	public bool noMaterial = true;

	private bool _drunk;

	private bool _gravityOff;

	private bool _heavy;

	private bool _armored;

	public bool Drunk {
		get { return _drunk; }
		set { _drunk = value; }
	}

	public bool GravityOff {
		get { return _gravityOff; }
		set { _gravityOff = value; }
	}

	public bool Heavy {
		get { return _heavy; }
		set { _heavy = value; }
	}

	public bool Armored {
		get { return _armored; }
		set { _armored = value; }
	}

	private float drunkTime;

	private float gravityOffTime;

	private float heavyTime;

	private bool forceQueued;

	private Vector3 queuedForce;

	private bool impaled;

	private GameManager manager;

	private IngameMusicStore ingameMusic;

	private Rigidbody body;

	void Awake() {
		GameObject gameManager = GameObject.Find("game_manager");
		manager = gameManager.GetComponent<GameManager>();
		ingameMusic = gameManager.GetComponent<IngameMusicStore>();
		body = GetComponent<Rigidbody>();
	}

	/// <summary>
	/// Starts a bubble's action on the ninja for the given time; ARMOR lasts until the
	/// next hit.
	/// </summary>
	public void StartAction(ItemInBubbleWithActionController.ItemType type, float seconds) {
		if (type == ItemInBubbleWithActionController.ItemType.HEAVY) {
			Heavy = true;
			heavyTime = seconds;
		} else if (type == ItemInBubbleWithActionController.ItemType.BEER) {
			Drunk = true;
			drunkTime = seconds;
		} else if (type == ItemInBubbleWithActionController.ItemType.GRAVITY_OFF) {
			GravityOff = true;
			gravityOffTime = seconds;
			body.useGravity = false;
		} else if (type == ItemInBubbleWithActionController.ItemType.ARMOR) {
			Armored = true;
		}
	}

	void Update() {
		heavyTime -= Time.deltaTime;
		drunkTime -= Time.deltaTime;
		gravityOffTime -= Time.deltaTime;
		if (Heavy && heavyTime <= 0) {
			Heavy = false;
		}
		if (Drunk && drunkTime <= 0) {
			Drunk = false;
		}
		if (GravityOff && gravityOffTime <= 0) {
			GravityOff = false;
			body.useGravity = true;
		}
	}

	/// <summary>
	/// A push of FORCE_VALUE_ upward, tilted away from the tapped side by up to MAX_ANGLE at the
	/// ninja's edge (drunk: toward it, up to MAX_DRUNK_ANGLE). The first tap ends noMaterial.
	/// </summary>
	public void Tapped(Vector3 position) {
		if (impaled) {
			return;
		}
		float halfWidth = GetComponent<BoxCollider>().size.x / 2;
		float side = Mathf.Clamp((position.x - transform.position.x) / halfWidth, -1, 1);
		float angle = (Drunk ? -GameContstants.MAX_DRUNK_ANGLE : GameContstants.MAX_ANGLE) * side;

		float force = GameContstants.FORCE_VALUE_;
		if (Heavy) {
			force *= HEAVY_FORCE_FACTOR;
		}
		if (GravityOff) {
			force /= 2.0f;
		}
		QueueForce(Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.up * force);

		if (GameManager.GameType == GameManager.Type.TYPE_LEVEL) {
			GameManager.Level.JumpNumber++;
		}
		if (noMaterial) {
			noMaterial = false;
			manager.NinjaFirstTapped();
		}
	}

	/// <summary>
	/// Applied at the next physics step: the velocity is reset, then the impulse.
	/// </summary>
	public void QueueForce(Vector3 force) {
		queuedForce = force;
		forceQueued = true;
	}

	void FixedUpdate() {
		if (forceQueued && !impaled) {
			body.velocity = Vector3.zero;
			body.AddForce(queuedForce, ForceMode.Impulse);
		}
		forceQueued = false;
	}

	/// <summary>
	/// Rescales FORCE_VALUE_ to the current gravity (with the square root, as the lift height goes
	/// with force² / gravity), so a tap still lifts about as high as at the episode's start.
	/// </summary>
	public float UpdateForce() {
		GameUtils.EpisodeType episode = GameManager.Episode;
		float startGravity = GravityAndForceHelper.GetInitialGravity(1, episode);
		GameContstants.FORCE_VALUE_ = GravityAndForceHelper.GetInitialForce(1, episode) * Mathf.Sqrt(Physics.gravity.y / startGravity);
		return GameContstants.FORCE_VALUE_;
	}

	/// <summary>
	/// Removes the ninja and tells nobody.
	/// </summary>
	public void DestroyNinja() {
		StopAllCoroutines();
		Destroy(gameObject);
	}

	void OnCollisionEnter(Collision collision) {
		if (impaled || !collision.gameObject.name.EndsWith("_spikes")) {
			return;
		}
		impaled = true;
		body.velocity = Vector3.zero;
		manager.NinjaImpaled();
		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(IngameMusicStore.IngameSoundType.DEATH), 1);
		StartCoroutine(RemoveImpaled());
	}

	private IEnumerator RemoveImpaled() {
		yield return new WaitForSeconds(IMPALED_TIME);
		Destroy(gameObject);
		manager.NinjaDestroyed();
	}
}
