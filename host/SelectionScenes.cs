using UnityEngine;

/// <summary>The campaign map, the endless picker and the tutorial.</summary>
public static partial class Scenes {

	private static void BuildCampaignSelection() {
		MainCamera();
	}

	private static void BuildEpisodeSelection() {
		MainCamera();
	}

	private static void BuildTutorial() {
		MainCamera();
	}
}
