/*
 * Makes one prefab per collectible, hazard and bubble kind and stores each in its ItemSpawnManager
 * field. Every prefab is placeholder art with a box collider of the same scaled size.
 */
using UnityEngine;

/// <summary>
/// The item prefabs of the game scenes.
/// </summary>
public static partial class Scenes {

	/// <summary>
	/// One prefab per item kind: placeholder art and a trigger box of the art's size (a
	/// platform's box is solid, so the ninja lands on it). Sizes are HD ones, scaled for SD.
	/// </summary>
	private static void SetupItemPrefabs(ItemSpawnManager spawnManager) {
		spawnManager.bronzePrefab = Item("bronze_coin", ItemController.Kind.BRONZE, 60, 60);
		spawnManager.silverPrefab = Item("silver_coin", ItemController.Kind.SILVER, 60, 60);
		spawnManager.goldPrefab = Item("gold_coin", ItemController.Kind.GOLD, 60, 60);
		spawnManager.diamondPrefab = Item("diamond", ItemController.Kind.DIAMOND, 60, 60);
		spawnManager.goldBarPrefab = Item("gold_bar", ItemController.Kind.GOLDBAR, 100, 50);
		spawnManager.pursePrefab = Item("purse", ItemController.Kind.PURSE, 80, 80);
		spawnManager.magnetPrefab = Item("magnet", ItemController.Kind.MAGNET, 80, 80);
		spawnManager.obstaclePrefab = Item("obstacle", ItemController.Kind.OBSTACLE, 100, 100);
		spawnManager.shurikenPrefab = Item("shuriken", ItemController.Kind.SHURIKEN, 70, 70);
		spawnManager.fanPrefab = Item("fan", ItemController.Kind.FAN, 160, 300);
		spawnManager.platformPrefab = Item("platform", ItemController.Kind.PLATFORM, 200, 30);
		spawnManager.burgerPrefab = Item("burger", ItemController.Kind.BURGER, 80, 70);
		// The last four prefabs are built by Bubble rather than Item, so they carry
		// ItemInBubbleWithActionController instead of ItemController.
		spawnManager.heavyPrefab = Bubble("heavy_bubble", ItemInBubbleWithActionController.ItemType.HEAVY);
		spawnManager.beerPrefab = Bubble("beer_bubble", ItemInBubbleWithActionController.ItemType.BEER);
		spawnManager.gravityOffPrefab = Bubble("gravity_off_bubble", ItemInBubbleWithActionController.ItemType.GRAVITY_OFF);
		spawnManager.armorPrefab = Bubble("armor_bubble", ItemInBubbleWithActionController.ItemType.ARMOR);
	}

	private static GameObject ItemArt(string name, float w, float h, bool trigger) {
		// Same 0.6 SD factor as BuildGame: a 60x60 coin becomes 36x36, and the 160x300 fan becomes
		// 96x180.
		float scale = HD ? 1 : 0.6f;
		GameObject item = Art(name, w * scale, h * scale);
		Box(item, w * scale, h * scale, trigger);
		return item;
	}

	private static GameObject Item(string name, ItemController.Kind kind, float w, float h) {
		// Only PLATFORM passes false for trigger here, which is how the platform gets its solid
		// box.
		GameObject item = ItemArt(name, w, h, kind != ItemController.Kind.PLATFORM);
		item.AddComponent<ItemController>().kind = kind;
		return item;
	}

	/// <summary>
	/// Every bubble has the same 100x100 trigger box; only the ItemType set on the controller tells
	/// them apart.
	/// </summary>
	private static GameObject Bubble(string name, ItemInBubbleWithActionController.ItemType type) {
		GameObject bubble = ItemArt(name, 100, 100, true);
		bubble.AddComponent<ItemInBubbleWithActionController>().type = type;
		return bubble;
	}
}
