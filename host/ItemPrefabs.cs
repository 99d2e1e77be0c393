using UnityEngine;

/// <summary>The item prefabs of the game scenes.</summary>
public static partial class Scenes {

	private static void SetupItemPrefabs(ItemSpawnManager spawnManager) {
	}
}
