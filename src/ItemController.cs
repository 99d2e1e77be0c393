using UnityEngine;

/// <summary>
/// One plain item class for every item that is not a bubble: coins, gold bar, purse, magnet,
/// obstacle, shuriken, fan, platform and burger.
/// </summary>
public class ItemController : MonoBehaviour {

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
}
