using UnityEngine;

/// <summary>
/// The kinds a campaign level is made of: how the ninja is steered, what must be survived and what
/// must be collected.
/// </summary>
public class LevelDef {

	public enum Steer {
		TOUCH,
		PADDLE
	}

	/// <summary>
	/// SHURIKENS: stay alive until the time is up. FANS: catch FanActivationsNum fans.
	/// </summary>
	public enum Survive {
		NONE,
		SHURIKENS,
		FANS
	}

	/// <summary>
	/// POINTS and COMBOS count up to ValuesToCollect; ALL_ITEMS lays out items of AllItemsType at
	/// once and is won when they are all collected.
	/// </summary>
	public enum Collect {
		NONE,
		POINTS,
		COMBOS,
		ALL_ITEMS
	}
}
