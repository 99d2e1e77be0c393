using UnityEngine;

/// <summary>The three game scenes: village, forest and volcano.</summary>
public static partial class Scenes {

	private static void BuildVillageGame() {
		MainCamera();
	}

	private static void BuildForrestGame() {
		MainCamera();
	}

	private static void BuildVolcanoGame() {
		MainCamera();
	}
}
