using UnityEngine;

/// <summary>
/// A bubble the ninja pops by touching it: the item goes to its HUD slot and acts on the ninja
/// for a while (ItemSpawnManager.ACTION_TIME), with its sound. HEAVY: taps push less; BEER: drunk;
/// GRAVITY_OFF: no gravity on the ninja; ARMOR: the next hit costs no life (the item stays in its
/// slot until then). Unpopped, it is gone after ItemSpawnManager.ITEM_LIVE_TIME.
/// </summary>
public class ItemInBubbleWithActionController : MonoBehaviour {

	public enum ItemType {
		HEAVY,
		BEER,
		GRAVITY_OFF,
		ARMOR
	}

	public ItemType type;

	/// <summary>
	/// Set by the spawner.
	/// </summary>
	private ItemSpawnManager _spawner;

	/// <summary>
	/// True once the ninja took it: it is no longer in play, only shown in the HUD.
	/// </summary>
	private bool _popped;

	public ItemSpawnManager Spawner {
		get { return _spawner; }
		set { _spawner = value; }
	}

	public bool Popped {
		get { return _popped; }
		set { _popped = value; }
	}

	private float timeLeft = ItemSpawnManager.ITEM_LIVE_TIME;

	private NinjaManager ninja;

	void Update() {
		timeLeft -= Time.deltaTime;
		bool over = Popped && type == ItemType.ARMOR ? ninja == null || !ninja.Armored : timeLeft <= 0;
		if (over) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (Popped || other.tag != GameContstants.NINJA_TAG_NAME) {
			return;
		}
		Popped = true;
		GetComponent<Collider>().enabled = false;
		timeLeft = ItemSpawnManager.ACTION_TIME[(int) type];
		ninja = other.GetComponent<NinjaManager>();
		ninja.StartAction(type, timeLeft);

		// Heavy is heavy armor: both armors share the armor sound.
		IngameMusicStore.IngameSoundType sound = IngameMusicStore.IngameSoundType.ARMOR;
		if (type == ItemType.BEER) {
			sound = IngameMusicStore.IngameSoundType.BEER;
		} else if (type == ItemType.GRAVITY_OFF) {
			sound = IngameMusicStore.IngameSoundType.GRAVITY_OFF;
		}
		Spawner.PlaySound(sound);

		// HUD slots are given from the top of the screen.
		Vector3 slot = PortingHelper.GetHudPosition(type);
		iTween.MoveTo(gameObject, iTween.Hash("x", slot.x, "y", GScreen.height + slot.y, "z", slot.z, "time", 0.5f));
	}
}
