using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// The 60 campaign levels from levels.xml, keyed by LevelNum.
/// </summary>
public class LevelDictionary {

	private static Dictionary<int, Level> levels = new Dictionary<int, Level>();

	/// <summary>
	/// Each &lt;level&gt; element carries the Level fields as attributes (num, episode, steer, gravity,
	/// spikes, survive, collect, values, fans, items, burger, heavy, beer, time). Loading again
	/// replaces the levels read before.
	/// </summary>
	public static void LoadLevels(TextAsset levelXml) {
		levels = new Dictionary<int, Level>();

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(levelXml.text);

		foreach (XmlNode node in doc.GetElementsByTagName("level")) {
			Level level = new Level();
			level.LevelNum = int.Parse(node.Attributes["num"].Value, CultureInfo.InvariantCulture);
			level.Episode = (GameUtils.EpisodeType) Enum.Parse(typeof(GameUtils.EpisodeType), node.Attributes["episode"].Value);
			level.SteerMode = (LevelDef.Steer) Enum.Parse(typeof(LevelDef.Steer), node.Attributes["steer"].Value);
			level.GravityLevel = int.Parse(node.Attributes["gravity"].Value, CultureInfo.InvariantCulture);
			level.HasSpikes = bool.Parse(node.Attributes["spikes"].Value);
			level.SurviveType = (LevelDef.Survive) Enum.Parse(typeof(LevelDef.Survive), node.Attributes["survive"].Value);
			level.CollectType = (LevelDef.Collect) Enum.Parse(typeof(LevelDef.Collect), node.Attributes["collect"].Value);
			level.ValuesToCollect = int.Parse(node.Attributes["values"].Value, CultureInfo.InvariantCulture);
			level.FanActivationsNum = int.Parse(node.Attributes["fans"].Value, CultureInfo.InvariantCulture);
			level.AllItemsType = (ItemController.Kind) Enum.Parse(typeof(ItemController.Kind), node.Attributes["items"].Value);
			level.BurgerOn = bool.Parse(node.Attributes["burger"].Value);
			level.HeavyOn = bool.Parse(node.Attributes["heavy"].Value);
			level.BeerOn = bool.Parse(node.Attributes["beer"].Value);
			level.TimeLimit = float.Parse(node.Attributes["time"].Value, CultureInfo.InvariantCulture);
			levels.Add(level.LevelNum, level);
		}

		Debug.Log("LEVELS LOADED -> " + levels.Count);
	}

	/// <summary>
	/// levelNum is the map's number within the episode, 1-20.
	/// </summary>
	public static Level GetLevel(int levelNum, GameUtils.EpisodeType episode) {
		return levels[(int) episode * 20 + levelNum];
	}

	/// <summary>
	/// The level after levelNum (1-60); GameManager leaves for the map after 20, 40 and 60.
	/// </summary>
	public static Level GetNextLevel(int levelNum, GameUtils.EpisodeType episode) {
		return levels[levelNum + 1];
	}
}
