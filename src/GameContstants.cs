using UnityEngine;

/// <summary>
/// Game-wide numbers. Gravity and force are in screen units (y up, so gravity is negative) and are
/// set for the resolution scheme by SetUpGravityAndForce; some values are changed at run time.
/// </summary>
public class GameContstants {

	public static bool ADS_ENABLED = true;

	public static bool CHARTBOOST_ENABLED = true;

	public static bool FACEBOOK_ENABLED = true;

	/// <summary>
	/// How many times the game was started, this start included (PersistentManager.IncreaseGameCount).
	/// </summary>
	public static int GAME_COUNT = 0;

	/// <summary>
	/// Seconds a fan stays in play (GameManager uses 8 on FANS levels).
	/// </summary>
	public static float AIR_TUNNEL_TIME = 10.0f;

	/// <summary>
	/// The physics step, one frame at 50 frames a second.
	/// </summary>
	public static float DEFAULT_FIXED_TIMESTAMP = 0.02f;

	/// <summary>
	/// Speed of drifting clouds in screen units per second (floes go at half of it).
	/// </summary>
	public static float DEFAULT_MOVING_OBJECT_SPEED = 60.0f;

	public static int INIT_LIFE_COUNT = 3;

	/// <summary>
	/// Largest bounce angle off the paddle in degrees, sober and drunk.
	/// </summary>
	public static float MAX_ANGLE = 30.0f;

	public static float MAX_DRUNK_ANGLE = 45.0f;

	public static string NINJA_TAG_NAME = "ninja";

	// The values below are set by SetUpGravityAndForce.

	/// <summary>
	/// Starting gravity of an endless round of each episode.
	/// </summary>
	public static float INITIAL_GRAVITY_VALUE_VILLAGE;

	public static float INITIAL_GRAVITY_VALUE_FOREST;

	public static float INITIAL_GRAVITY_VALUE_VOLCANO;

	/// <summary>
	/// Gravity grows by this much on every tap of the ninja.
	/// </summary>
	public static float GRAVITY_INCREMENT_VALUE;

	/// <summary>
	/// Every multiple of this is a new gravity level (ten taps).
	/// </summary>
	public static float GRAVITY_NEXT_TRESHOLD;

	/// <summary>
	/// Upward push of a tap at each episode's starting gravity: a velocity in screen units per second
	/// (the ninja's mass is 1) that lifts the ninja about 375 units on HD.
	/// </summary>
	public static float FORCE_VALUE_ON_START_VILLAGE;

	public static float FORCE_VALUE_ON_START_FOREST;

	public static float FORCE_VALUE_ON_START_VOLCANO;

	/// <summary>
	/// The push of a tap right now; GameManager and NinjaManager keep it in step with gravity.
	/// </summary>
	public static float FORCE_VALUE_;

	/// <summary>
	/// HD values are for the 800x1280 scheme; the other scheme (480x800) scales all of them by
	/// 0.625. Every value stays exact in binary, so gravity lands exactly on each threshold multiple.
	/// </summary>
	public static void SetUpGravityAndForce() {
		float scale = PortingHelper.isHD() ? 1.0f : 0.625f;

		INITIAL_GRAVITY_VALUE_VILLAGE = -1600.0f * scale;
		INITIAL_GRAVITY_VALUE_FOREST = -1800.0f * scale;
		INITIAL_GRAVITY_VALUE_VOLCANO = -2000.0f * scale;

		GRAVITY_INCREMENT_VALUE = 10.0f * scale;
		GRAVITY_NEXT_TRESHOLD = 100.0f * scale;

		// v = sqrt(2 * g * h) for a lift h of about 375: 1100 at 1600, 1160 at 1800, 1220 at 2000.
		FORCE_VALUE_ON_START_VILLAGE = 1100.0f * scale;
		FORCE_VALUE_ON_START_FOREST = 1160.0f * scale;
		FORCE_VALUE_ON_START_VOLCANO = 1220.0f * scale;

		FORCE_VALUE_ = FORCE_VALUE_ON_START_VILLAGE;
	}
}
