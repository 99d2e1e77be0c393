using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host does: the same scenes and the same commands.
/// </summary>
public static class Play {

	/// <summary>
	/// The spawn parameters a new process starts with (levels rewrite them).
	/// </summary>
	private static readonly FieldInfo[] spawnFields = typeof(SpawnParams).GetFields();
	private static readonly object[] spawnDefaults = spawnFields.Select(field => field.GetValue(null)).ToArray();

	/// <summary>
	/// A fresh start of the game (prefs kept unless fresh), through splash.
	/// </summary>
	public static void Start(bool hd = true, SystemLanguage language = SystemLanguage.English, bool freshPrefs = true) {
		string prefs = freshPrefs ? null : StandIn.PrefsFile;
		StandIn.Reset();
		StandIn.PrefsFile = prefs;
		StandIn.Echo = false;
		StandIn.Seed(1);
		StandIn.Language = language;
		// A new launch: the statics a new process would start with.
		typeof(PersistentManager).GetField("rateMenuShown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		for (int i = 0; i < spawnFields.Length; i++) {
			spawnFields[i].SetValue(null, spawnDefaults[i]);
		}
		ChartboostManager.CB_COUNTER_FOR_MENU = ChartboostManager.SHOW_CB_THRESHOLD_FOR_MENU;
		CampaignSelectionManager.episodeOnFocus = GameUtils.EpisodeType.VILLAGE;
		Scenes.HD = hd;
		Scenes.Register();
		StandIn.LoadScene("splash");
	}

	/// <summary>
	/// Starts and waits through the logos to the main menu.
	/// </summary>
	public static void ToMainMenu(bool hd = true, SystemLanguage language = SystemLanguage.English) {
		Start(hd, language);
		Do("wait 4");
		Assert.StartsWith("main_menu", Application.loadedLevelName);
	}

	public static void Do(params string[] commands) {
		foreach (string command in commands) {
			Commands.Execute(command);
		}
		Assert.Empty(StandIn.Errors);
	}

	public static GameObject Find(string path) {
		return Commands.Find(path, false);
	}

	public static string Shown(string path) {
		return Find(path).GetComponent<tk2dTextMesh>().Shown;
	}

	public static bool Printed(string line) {
		return StandIn.Output.Contains(line);
	}

	public static int Count(string line) {
		return StandIn.Output.Count(l => l == line);
	}

	public static void ClearOutput() {
		StandIn.Output.Clear();
	}
}
