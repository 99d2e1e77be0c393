using UnityEngine;

/// <summary>
/// One campaign level as read from levels.xml, plus the progress of the round being played.
/// LevelDictionary hands out the stored level itself; ResetLevel clears the round's counters
/// before each play.
/// </summary>
public class Level {

	private int _levelNum;
	private GameUtils.EpisodeType _episode;
	private LevelDef.Steer _steerMode;
	private int _gravityLevel;
	private bool _hasSpikes;
	private LevelDef.Survive _surviveType;
	private LevelDef.Collect _collectType;
	private int _valuesToCollect;
	private int _valuesCollected;
	private int _fanActivationsNum;
	private ItemController.Kind _allItemsType;
	private bool _burgerOn;
	private bool _heavyOn;
	private bool _beerOn;
	private int _jumpNumber;
	private float _timeLimit;

	/// <summary>
	/// 1-60 across the episodes (forest 5 is level 25).
	/// </summary>
	public int LevelNum {
		get { return _levelNum; }
		set { _levelNum = value; }
	}

	public GameUtils.EpisodeType Episode {
		get { return _episode; }
		set { _episode = value; }
	}

	public LevelDef.Steer SteerMode {
		get { return _steerMode; }
		set { _steerMode = value; }
	}

	/// <summary>
	/// The gravity level the round starts at (GravityAndForceHelper).
	/// </summary>
	public int GravityLevel {
		get { return _gravityLevel; }
		set { _gravityLevel = value; }
	}

	/// <summary>
	/// Spikes rise after the first tap; without them an invisible wall keeps the ninja up.
	/// </summary>
	public bool HasSpikes {
		get { return _hasSpikes; }
		set { _hasSpikes = value; }
	}

	public LevelDef.Survive SurviveType {
		get { return _surviveType; }
		set { _surviveType = value; }
	}

	public LevelDef.Collect CollectType {
		get { return _collectType; }
		set { _collectType = value; }
	}

	/// <summary>
	/// Points, combos or items the goal asks for.
	/// </summary>
	public int ValuesToCollect {
		get { return _valuesToCollect; }
		set { _valuesToCollect = value; }
	}

	/// <summary>
	/// Progress of the round: points, combos, items or fans so far.
	/// </summary>
	public int ValuesCollected {
		get { return _valuesCollected; }
		set { _valuesCollected = value; }
	}

	/// <summary>
	/// Fans to catch on a FANS level.
	/// </summary>
	public int FanActivationsNum {
		get { return _fanActivationsNum; }
		set { _fanActivationsNum = value; }
	}

	/// <summary>
	/// Kind of item an ALL_ITEMS level lays out.
	/// </summary>
	public ItemController.Kind AllItemsType {
		get { return _allItemsType; }
		set { _allItemsType = value; }
	}

	public bool BurgerOn {
		get { return _burgerOn; }
		set { _burgerOn = value; }
	}

	public bool HeavyOn {
		get { return _heavyOn; }
		set { _heavyOn = value; }
	}

	public bool BeerOn {
		get { return _beerOn; }
		set { _beerOn = value; }
	}

	/// <summary>
	/// Taps and paddle bounces of the round.
	/// </summary>
	public int JumpNumber {
		get { return _jumpNumber; }
		set { _jumpNumber = value; }
	}

	/// <summary>
	/// Seconds the round may last; 0 is no limit.
	/// </summary>
	public float TimeLimit {
		get { return _timeLimit; }
		set { _timeLimit = value; }
	}

	/// <summary>
	/// Clears the round's counters before a (re)play.
	/// </summary>
	public void ResetLevel() {
		ValuesCollected = 0;
		JumpNumber = 0;
	}
}
