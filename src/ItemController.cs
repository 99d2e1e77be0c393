using UnityEngine;

/// <summary>
/// One plain item class for every item that is not a bubble: coins, gold bar, purse, magnet,
/// obstacle, shuriken, fan, platform and burger. The ninja takes an item by touching it (a
/// trigger); a platform is solid, so the ninja lands on it. Its numbers are ItemSpawnManager's.
/// </summary>
public class ItemController : MonoBehaviour {

	/// <summary>
	/// The first four are coins; everything up to MAGNET is something the player collects.
	/// </summary>
	public enum Kind {
		BRONZE,
		SILVER,
		GOLD,
		DIAMOND,
		GOLDBAR,
		PURSE,
		MAGNET,
		OBSTACLE,
		SHURIKEN,
		FAN,
		PLATFORM,
		BURGER
	}

	public Kind kind;

	/// <summary>
	/// Set by the spawner: seconds left in play (0: stays until taken), whether it belongs to an
	/// all-items layout, and the velocity of a shuriken.
	/// </summary>
	private ItemSpawnManager _spawner;
	private float _liveTime;
	private bool _laidOut;
	private Vector3 _velocity;

	public ItemSpawnManager Spawner {
		get { return _spawner; }
		set { _spawner = value; }
	}

	public float LiveTime {
		get { return _liveTime; }
		set { _liveTime = value; }
	}

	public bool LaidOut {
		get { return _laidOut; }
		set { _laidOut = value; }
	}

	public Vector3 Velocity {
		get { return _velocity; }
		set { _velocity = value; }
	}

	void Update() {
		if (LiveTime > 0) {
			LiveTime -= Time.deltaTime;
			if (LiveTime <= 0) {
				Destroy(gameObject);
				return;
			}
		}
		transform.Translate(Velocity * Time.deltaTime);

		NinjaManager magnetNinja = Spawner.MagnetNinja();
		if (kind <= Kind.DIAMOND && magnetNinja != null) {
			Vector3 toNinja = magnetNinja.transform.position - transform.position;
			toNinja.z = 0;
			float step = PortingHelper.X_Proportional(ItemSpawnManager.MAGNET_SPEED) * Time.deltaTime;
			transform.Translate(toNinja.magnitude <= step ? toNinja : toNinja / toNinja.magnitude * step);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag != GameContstants.NINJA_TAG_NAME) {
			return;
		}
		NinjaManager ninja = other.GetComponent<NinjaManager>();
		switch (kind) {
			case Kind.OBSTACLE:
			case Kind.SHURIKEN:
				Spawner.Hit(ninja);
				break;
			case Kind.FAN:
				// The fan stays for its time and blows the ninja up each time it comes in.
				ninja.QueueForce(Vector3.up * GameContstants.FORCE_VALUE_ * ItemSpawnManager.FAN_PUSH);
				Spawner.PlaySound(IngameMusicStore.IngameSoundType.FAN);
				Spawner.FanActivated();
				return;
			case Kind.MAGNET:
				Spawner.StartMagnet(ninja);
				Spawner.PlaySound(IngameMusicStore.IngameSoundType.MAGNET);
				break;
			case Kind.BURGER:
				ninja.StartAction(ItemInBubbleWithActionController.ItemType.HEAVY, ItemSpawnManager.ACTION_TIME[(int) ItemInBubbleWithActionController.ItemType.HEAVY]);
				Spawner.PlaySound(IngameMusicStore.IngameSoundType.HAMBURGER);
				break;
			default:
				if (kind <= Kind.DIAMOND) {
					Spawner.PlaySound(IngameMusicStore.IngameSoundType.COIN);
				} else if (kind == Kind.GOLDBAR) {
					Spawner.PlaySound(IngameMusicStore.IngameSoundType.GOLDBAR_1 + Random.Range(0, 3));
				} else if (kind == Kind.PURSE) {
					Spawner.PlaySound(IngameMusicStore.IngameSoundType.PURSE);
				}
				Spawner.Collected(this);
				break;
		}
		Destroy(gameObject);
	}
}
