using UnityEngine;

/// <summary>
/// What is stored for a played campaign level.
/// </summary>
public class LevelResults {

	private int _stars;

	public int Stars {
		get { return _stars; }
		set { _stars = value; }
	}
}
