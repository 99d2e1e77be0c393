using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests {

	/// <summary>
	/// From the main menu into an endless round of the scene, as the tutorial's play does.
	/// </summary>
	private static void ToGame(string scene, GameManager.Steer steer, bool hd = true) {
		Play.ToMainMenu(hd);
		GameManager.GameType = GameManager.Type.TYPE_ENDLESS;
		GameManager.SteerMode = steer;
		Application.LoadLevel(PortingHelper.GetLevelId(scene));
		Play.Do("wait 0.1");
		// Items have their own tests: none spawn here.
		GameObject.Find("game_manager").GetComponent<ItemSpawnManager>().enabled = false;
	}

	private static GameObject Ninja() {
		return GameObject.Find("ninja(Clone)");
	}

	private static Vector3 Velocity() {
		return Ninja().GetComponent<Rigidbody>().velocity;
	}

	private static void TapNinja(int times) {
		for (int i = 0; i < times; i++) {
			Play.Do("tap ninja");
		}
	}

	[Fact]
	public void EndlessRoundLevelsUpLosesLivesAndEndsWithTheSavedScore() {
		ToGame("village_game", GameManager.Steer.TOUCH);
		Assert.Equal("GRAVITY LEVEL 1", Play.Shown("gravity_level_text"));
		Play.Do("wait 2.5");
		Assert.NotNull(Ninja());
		float lift = GameContstants.FORCE_VALUE_ * GameContstants.FORCE_VALUE_ / Physics.gravity.y;
		TapNinja(1);
		Assert.True(Velocity().y > 0);
		Assert.Equal(-1610f, Physics.gravity.y);
		// The force grows with gravity, so a tap still lifts the ninja as high.
		Assert.Equal(lift, GameContstants.FORCE_VALUE_ * GameContstants.FORCE_VALUE_ / Physics.gravity.y, 2);
		TapNinja(8);
		Assert.Equal("1", Play.Shown("hud_gravity"));
		TapNinja(1);
		Play.Do("wait 0.1");
		Assert.Equal("GRAVITY LEVEL 2", Play.Shown("gravity_level_text"));
		Assert.Equal("2", Play.Shown("hud_gravity"));

		// A round started at a gravity level begins one increment past its threshold multiple.
		Assert.Equal(-1800f, GravityAndForceHelper.GetInitialGravity(1, GameUtils.EpisodeType.FOREST));
		Assert.Equal(-1800f - 2 * 100f - 10f, GravityAndForceHelper.GetInitialGravity(3, GameUtils.EpisodeType.FOREST));
		float force = GravityAndForceHelper.GetInitialForce(3, GameUtils.EpisodeType.FOREST);
		float forestLift = GameContstants.FORCE_VALUE_ON_START_FOREST * GameContstants.FORCE_VALUE_ON_START_FOREST / -1800f;
		Assert.Equal(forestLift, force * force / -2010f, 2);

		// Pause stops time; resume goes on.
		Play.Do("press pause");
		Vector3 paused = Ninja().transform.position;
		Play.Do("wait 1");
		Assert.Equal(paused, Ninja().transform.position);
		Assert.True(Play.Printed("[ad] interstitial gamepause"));
		Play.Do("press pause_menu/resume_button", "wait 0.6");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(paused, Ninja().transform.position);

		// Three quick hits (as coins would make them) are a GOOD! combo.
		ComboManager combo = GameObject.Find("game_manager").GetComponent<ComboManager>();
		for (int i = 0; i < 3; i++) {
			combo.AddComboItem(Time.time);
		}
		Play.Do("wait 1.1");
		Assert.Equal("^7GOOD!", Play.Shown("combo_text/combo_label"));
		Assert.Equal("+30", Play.Shown("combo_text/combo_points"));

		// Untapped, the ninja has fallen onto the spikes: a life lost, then the next ninja.
		Assert.True(Play.Printed("[sound] death 1"));
		Assert.Equal("2", Play.Shown("hud_lifes"));
		Assert.Equal("30", Play.Shown("hud_points"));
		Play.Do("wait 1");
		Assert.NotNull(Ninja());

		// From the third launch a death brings the rating prompt instead: later, the next ninja.
		GameContstants.GAME_COUNT = 3;
		Play.Do("wait 2");
		Assert.True(GameObject.Find("rating_menu").activeSelf);
		Assert.Null(Ninja());
		Play.Do("press rating_menu/later_button", "wait 1");
		Assert.NotNull(Ninja());

		// A new launch and a life more (as a heart gives): rate gives the MEGA BONUS and opens the
		// rating link.
		typeof(PersistentManager).GetField("rateMenuShown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		GameObject.Find("game_hud").GetComponent<HudManager>().Lifes++;
		Play.Do("wait 2");
		Assert.Equal("1", Play.Shown("hud_lifes"));
		Play.Do("press rating_menu/rate_button", "wait 0.1");
		Assert.True(Play.Printed("[ad] link gamescore"));
		Assert.Equal("^5!! MEGA BONUS !!", Play.Shown("combo_text/combo_label"));

		// The last life: game over counts the score up and shows the saved bests.
		Play.Do("wait 4");
		Assert.Equal("0", Play.Shown("hud_lifes"));
		Assert.Equal("1030", Play.Shown("game_over_menu/score_text"));
		Assert.Equal("2", Play.Shown("game_over_menu/round_gravity_text"));
		Assert.Equal("1030", Play.Shown("game_over_menu/best_score_text"));
		Assert.Equal(1030f, PersistentManager.GetBestValue(PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM));

		// Replay starts over.
		Play.Do("press game_over_menu/replay_button", "wait 0.6");
		Assert.Equal("GRAVITY LEVEL 1", Play.Shown("gravity_level_text"));
		Assert.Equal("3", Play.Shown("hud_lifes"));
		Assert.Equal("0", Play.Shown("hud_points"));

		// The menu button saves (pending points too) and leaves; the endless picker shows the best.
		GameObject.Find("game_hud").GetComponent<HudManager>().PointsToAppend = 2000;
		PersistentManager.SaveLevelResults(GameUtils.EpisodeType.VILLAGE, 19, 3);
		Play.Do("press pause", "press pause_menu/menu_button", "wait 0.1");
		Assert.Equal("main_menu_hd", Application.loadedLevelName);
		Play.Do("press play_button", "wait 1", "press endless_button", "wait 1");
		Assert.Equal("2000", Play.Shown("village_best_score_value"));
	}

	[Fact]
	public void PaddleHoldsTheNinjaUntilTheFirstTapThenBouncesItAtAnAngle() {
		ToGame("village_game", GameManager.Steer.PADDLE);
		Play.Do("wait 3.5");
		Transform paddle = GameObject.Find("paddle_hd(Clone)").transform;
		Assert.Equal(280f + 15 + 40, Ninja().transform.position.y, 2);
		Assert.True(Ninja().GetComponent<NinjaManager>().noMaterial);

		// Straight up; meanwhile the paddle moves right, so the ninja lands left of its centre.
		Play.Do("tap ninja", "tilt 0.2", "wait 0.3", "tilt 0");
		Assert.Equal(460f, paddle.position.x, 2);
		Play.Do("wait 1.1");
		Assert.True(Play.Printed("[sound] lantern 1"));
		Assert.True(Velocity().x < 0 && Velocity().y > 0);

		// Full tilt stops at the screen's edges.
		Play.Do("tilt 1", "wait 0.5");
		Assert.Equal(800f - 100, paddle.position.x);
		Play.Do("tilt -1", "wait 0.8");
		Assert.Equal(100f + 1, paddle.position.x);
	}

	[Fact]
	public void CloudsAndTheFloeDriftAndComeBackAndTheDragonEyesFollowTheNinja() {
		ToGame("volcano_game", GameManager.Steer.TOUCH);
		Assert.NotNull(GameObject.Find("floe(Clone)"));
		DecoMovingObjectController cloud = GameObject.Find("cloud(Clone)").GetComponent<DecoMovingObjectController>();
		float x = cloud.transform.position.x;
		Play.Do("wait 1");
		Assert.Equal(cloud.ObjectSpeed, Mathf.Abs(cloud.transform.position.x - x), 1);

		// Sped up it leaves the screen and comes back from its (new) side with new values.
		float y = cloud.ObjectY;
		cloud.ObjectSpeed = 3000;
		Play.Do("wait 0.5");
		Assert.NotEqual(y, cloud.ObjectY);
		Assert.Equal(cloud.ObjectY, cloud.transform.position.y);
		Assert.InRange(cloud.ObjectSpeed, 45, 75);
		float entry = cloud.Left ? GScreen.width + cloud.ObjectWidth / 2 : -cloud.ObjectWidth / 2;
		Assert.InRange(Mathf.Abs(cloud.transform.position.x - entry), 0, 20);

		Application.LoadLevel("village_game_hd");
		Play.Do("wait 2.5");
		Transform eyes = GameObject.Find("dragon_eyes").transform;
		Vector3 rest = new Vector3(400, 1024, 0);
		Assert.Equal(rest + new Vector3(0, -10, 0), eyes.position);
		Ninja().transform.position = new Vector3(100, 1024, 0);
		Play.Do("wait 0.02");
		Assert.Equal(rest.x - 10, eyes.position.x, 1);
		Play.Do("wait 1.3");
		Assert.True(Play.Printed("[sound] death 1"));
		Assert.Equal(rest, eyes.position);
	}

	[Fact]
	public void TapsPushAwayFromTheTappedSideAndBubbleActionsChangeThePushForAWhile() {
		ToGame("village_game", GameManager.Steer.TOUCH);
		Play.Do("wait 2.5");
		NinjaManager ninja = Ninja().GetComponent<NinjaManager>();
		float force = GameContstants.FORCE_VALUE_;

		// 20 right of the centre of an 80 wide ninja: tilted left by half of MAX_ANGLE (30).
		Push(ninja, 20);
		Assert.False(ninja.noMaterial);
		Assert.Equal(-force * System.Math.Sin(System.Math.PI / 12), Velocity().x, 1);
		ninja.StartAction(ItemInBubbleWithActionController.ItemType.BEER, 1);
		Push(ninja, 20);
		Assert.Equal(force * System.Math.Sin(System.Math.PI / 8), Velocity().x, 1);
		ninja.StartAction(ItemInBubbleWithActionController.ItemType.HEAVY, 1);
		Push(ninja, 0);
		Assert.Equal(force * 0.6f + Physics.gravity.y * 0.02f, Velocity().y, 1);
		ninja.StartAction(ItemInBubbleWithActionController.ItemType.GRAVITY_OFF, 1);
		Push(ninja, 0);
		Assert.Equal(force * 0.3f, Velocity().y, 1);

		Play.Do("wait 1");
		Assert.False(ninja.Drunk || ninja.Heavy || ninja.GravityOff);
		Assert.True(Ninja().GetComponent<Rigidbody>().useGravity);
	}

	private static void Push(NinjaManager ninja, float dx) {
		ninja.Tapped(ninja.transform.position + new Vector3(dx, 0, 0));
		Play.Do("wait 0.02");
	}
}
