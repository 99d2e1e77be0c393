using UnityEngine;

public class ItemInBubbleWithActionController : MonoBehaviour {

	public enum ItemType {
		HEAVY,
		BEER,
		GRAVITY_OFF,
		ARMOR
	}
}
