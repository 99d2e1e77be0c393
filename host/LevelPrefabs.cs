using UnityEngine;

/// <summary>The campaign level menus and tips of the game scenes.</summary>
public static partial class Scenes {

	private static void SetupLevelPrefabs(GameManager gameManager) {
	}
}
