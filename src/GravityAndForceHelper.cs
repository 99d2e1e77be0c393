using UnityEngine;

/// <summary>
/// Gravity and tap force of an endless round of an episode at a given gravity level, used to start
/// campaign levels.
/// </summary>
public class GravityAndForceHelper {

	/// <summary>
	/// Level 1 is the episode's initial gravity. A higher level starts one increment past its
	/// threshold multiple (HD village level 2: -1600 - 100 - 10 = -1710), so GameManager.Update does
	/// not count the start as a level-up.
	/// </summary>
	public static float GetInitialGravity(int gravityLevel, GameUtils.EpisodeType episode) {
		float initial = GetEpisodeGravity(episode);
		if (gravityLevel <= 1) {
			return initial;
		}
		return initial - (gravityLevel - 1) * GameContstants.GRAVITY_NEXT_TRESHOLD - GameContstants.GRAVITY_INCREMENT_VALUE;
	}

	/// <summary>
	/// The episode's starting force scaled with the square root of the gravity, so a tap lifts the
	/// ninja about as high as at the start.
	/// </summary>
	public static float GetInitialForce(int gravityLevel, GameUtils.EpisodeType episode) {
		float initialGravity = GetEpisodeGravity(episode);
		float gravity = GetInitialGravity(gravityLevel, episode);
		return GetEpisodeForce(episode) * Mathf.Sqrt(gravity / initialGravity);
	}

	private static float GetEpisodeGravity(GameUtils.EpisodeType episode) {
		if (episode == GameUtils.EpisodeType.VILLAGE) {
			return GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE;
		} else if (episode == GameUtils.EpisodeType.VOLCANO) {
			return GameContstants.INITIAL_GRAVITY_VALUE_VOLCANO;
		}
		return GameContstants.INITIAL_GRAVITY_VALUE_FOREST;
	}

	private static float GetEpisodeForce(GameUtils.EpisodeType episode) {
		if (episode == GameUtils.EpisodeType.VILLAGE) {
			return GameContstants.FORCE_VALUE_ON_START_VILLAGE;
		} else if (episode == GameUtils.EpisodeType.VOLCANO) {
			return GameContstants.FORCE_VALUE_ON_START_VOLCANO;
		}
		return GameContstants.FORCE_VALUE_ON_START_FOREST;
	}
}
