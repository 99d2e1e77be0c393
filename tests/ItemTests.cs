/*
 * Drives the game's items through scripted rounds. Round loads the village scene in endless or
 * campaign mode and pins the first ninja where it spawned. Touch moves the ninja onto an item for
 * one frame so the pickup or hit runs. Timed briefly shortens a spawn interval so its timer fires
 * within a short wait. Each test then checks the points, lives, sounds and level state the items
 * leave behind. Round must run first, since it sets the spawner, hud, ninja and body fields the
 * helpers share.
 */
using UnityEngine;
using Xunit;

public class ItemTests {

	/// <summary>
	/// Set by each Round call and replaced when a test calls Round again, as the shuriken and fan
	/// test does.
	/// </summary>
	private ItemSpawnManager spawner;
	private HudManager hud;
	private NinjaManager ninja;
	private Rigidbody body;

	/// <summary>
	/// An endless round in the village (or campaign level n) up to the first ninja, held
	/// still where it spawned.
	/// </summary>
	private void Round(GameManager.Steer steer, int level = 0) {
		Play.ToMainMenu();
		// A level above 0 picks campaign mode, and level 0 leaves GameManager.Level null for an
		// endless round.
		GameManager.GameType = level > 0 ? GameManager.Type.TYPE_LEVEL : GameManager.Type.TYPE_ENDLESS;
		GameManager.SteerMode = steer;
		GameManager.Level = level > 0 ? LevelDictionary.GetLevel(level, GameUtils.EpisodeType.VILLAGE) : null;
		Application.LoadLevel(PortingHelper.GetLevelId("village_game"));
		// A campaign round waits on its play button, pressed here once the scene has had 0.1 s.
		if (level > 0) {
			Play.Do("wait 0.1", "press btn_play");
		}
		Play.Do("wait 2.6");
		spawner = Play.Find("game_manager").GetComponent<ItemSpawnManager>();
		hud = Play.Find("game_hud").GetComponent<HudManager>();
		ninja = Play.Find("ninja").GetComponent<NinjaManager>();
		body = ninja.GetComponent<Rigidbody>();
		// With gravity off and velocity zeroed, the ninja neither falls onto the spikes nor drifts
		// while items are touched. Tests that need a fall turn gravity back on.
		body.useGravity = false;
		body.velocity = Vector3.zero;
	}

	/// <summary>
	/// The ninja moved onto the item for a frame.
	/// </summary>
	private void Touch(GameObject item) {
		Vector3 at = item.transform.position;
		// z is forced to 0 so only x and y follow the item. The 0.02 s wait gives the overlap one
		// step to register.
		ninja.transform.position = new Vector3(at.x, at.y, 0);
		Play.Do("wait 0.02");
	}

	/// <summary>
	/// What a timer brings when its interval is short for a moment.
	/// </summary>
	private static GameObject Timed(ref float interval, string name) {
		// interval is passed by ref, so the static SpawnParams field itself is shortened. The
		// finally block restores it even if the wait throws, so later tests see the old value. A
		// wait of 0.12 s just passes the 0.1 s interval. It returns null when the timer brought
		// nothing, as at zero points for obstacles.
		float keep = interval;
		interval = 0.1f;
		try {
			Play.Do("wait 0.12");
		} finally {
			interval = keep;
		}
		return Play.Find(name);
	}

	[Fact]
	public void EndlessCoinsComeOnTheirTimersAndGivePoints() {
		Round(GameManager.Steer.TOUCH);
		// No coin exists yet right after the ninja appears, but after 3 more seconds there is a
		// bronze coin and no silver one.
		Assert.Null(Play.Find("bronze_coin"));
		Play.Do("wait 3");
		GameObject coin = Play.Find("bronze_coin");
		Assert.Null(Play.Find("silver_coin"));
		Touch(coin);
		Play.Do("wait 0.5");
		Assert.Null(Play.Find("bronze_coin"));
		// One bronze coin is worth 10 points.
		Assert.Equal(10f, hud.Points);
		Assert.True(Play.Printed("[sound] coin1 1"));
		Assert.True(Play.Printed("[sound] clank0 0.5"));

		// Coin intervals shrink toward their minimum as the gravity level rises.
		Play.Find("game_manager").GetComponent<GameManager>().GravityLevel = 100;
		// The first coin was touched away, so a bronze coin found after this second is a new spawn
		// on the shortened interval.
		Play.Do("wait 1");
		Assert.NotNull(Play.Find("bronze_coin"));
	}

	[Fact]
	public void QuickCoinHitsMakeCombosWithACoinBloomAndAGoldBar() {
		Round(GameManager.Steer.TOUCH);
		// The four coins are touched on consecutive frames, fast enough to count as one combo.
		spawner.SpawnCoinBloomIndependently(4, (int) ItemController.Kind.BRONZE);
		for (int i = 0; i < 4; i++) {
			Touch(Play.Find("bronze_coin"));
		}
		Play.Do("wait 2");
		Assert.NotNull(Play.Find("silver_coin:2"));

		spawner.SpawnCoinBloomIndependently(7, (int) ItemController.Kind.BRONZE);
		for (int i = 0; i < 7; i++) {
			Touch(Play.Find("bronze_coin"));
		}
		Play.Do("wait 1");
		Touch(Play.Find("gold_bar"));
		Assert.Contains(StandIn.Output, line => line.StartsWith("[sound] goldbar"));
		Play.Do("wait 1");
		// The eleven bronze coins give 11 × 10 = 110, and the total expected is 110 + 40 + 150 +
		// 100 = 400.
		Assert.Equal(11 * 10 + 40 + 150 + 100, hud.Points);

		// A second gold bar waits SPAWN_GOLDBARS seconds.
		spawner.SpawnGoldBar();
		// One gold bar was already given, so a new one does not show within 0.02 s.
		Play.Do("wait 0.02");
		Assert.Null(Play.Find("gold_bar"));
	}

	[Fact]
	public void AnObstacleCostsALifeUnlessArmorTakesTheHit() {
		Round(GameManager.Steer.TOUCH);
		// At zero points the shortened obstacle timer brings nothing. With hud.Points at 100 it
		// does.
		Assert.Null(Timed(ref SpawnParams.SPAWN_DEP_OBST, "obstacle"));
		hud.Points = 100;
		Touch(Timed(ref SpawnParams.SPAWN_DEP_OBST, "obstacle"));
		// The hit takes the ninja from 3 lives to 2.
		Assert.Equal(2, hud.Lifes);

		Touch(Timed(ref SpawnParams.SPAWN_ARMOR, "armor_bubble"));
		Assert.True(ninja.Armored);
		Assert.True(Play.Printed("[sound] armor 1"));
		// Armor absorbs this hit: lives stay at 2, and the armor and its bubble are gone.
		Touch(Timed(ref SpawnParams.SPAWN_DEP_OBST, "obstacle"));
		Assert.Equal(2, hud.Lifes);
		Assert.False(ninja.Armored);
		Assert.Null(Play.Find("armor_bubble"));

		// The last life's impalement ends the round and takes the items with it.
		Assert.NotNull(Timed(ref SpawnParams.SPAWN_BRONZE, "bronze_coin"));
		hud.Lifes = 1;
		// Gravity back on lets the ninja fall onto the spikes within the 2 s wait.
		body.useGravity = true;
		Play.Do("wait 2");
		Assert.True(Play.Printed("[sound] death 1"));
		Assert.Equal(0, spawner.GetItemsCount());
	}

	/// <summary>
	/// The ninja falls onto the paddle dx right of its centre; its velocity after.
	/// </summary>
	private Vector3 Bounce(float dx) {
		// Places the ninja dx right of the paddle's centre and 56 above it. The downward 200 plus
		// 0.06 s gives it time to hit and rebound.
		ninja.transform.position = Play.Find("paddle_hd").transform.position + new Vector3(dx, 56, -136);
		body.velocity = new Vector3(0, -200, 0);
		Play.Do("wait 0.06");
		return body.velocity;
	}

	[Fact]
	public void AfterABeerThePaddleBouncesDrunkAndAfterGravityOffWithHalfThePush() {
		Round(GameManager.Steer.PADDLE);
		// Clearing noMaterial releases the paddle's hold on the ninja, as a first tap would, so it
		// bounces.
		ninja.noMaterial = false;
		float force = GameContstants.FORCE_VALUE_;
		// 0.2588 is sin 15° and 0.3827 is sin 22.5°. Sober, the x velocity is 0.75 × force × sin
		// 15°. Drunk, the same hit goes the other way at the steeper angle. Precision 0 compares
		// whole units.
		Assert.Equal(0.75f * force * 0.2588f, Bounce(50).x, 0);

		spawner.SpawnBeers(1);
		Play.Do("wait 0.02");
		Touch(Play.Find("beer_bubble"));
		Assert.True(ninja.Drunk);
		Assert.Equal(-0.75f * force * 0.3827f, Bounce(50).x, 0);

		// With 500 points, the shortened bonus timer brings the gravity-off bubble.
		hud.Points = 500;
		Touch(Timed(ref SpawnParams.SPAWN_DEP_BONUS, "gravity_off_bubble"));
		Assert.True(ninja.GravityOff);
		// Under gravity-off the whole rebound speed is half the force.
		Assert.Equal(force / 2, Bounce(50).magnitude, 0);
	}

	[Fact]
	public void ATapOnEmptySpacePutsAPlatformTheNinjaLandsOn() {
		Round(GameManager.Steer.TOUCH);
		// A tap at zero points places no platform.
		Play.Do("tap 200 600");
		Assert.Null(Play.Find("platform"));
		hud.Points = SpawnParams.SPAWN_PLAT_POINTS;
		// At exactly SPAWN_PLAT_POINTS the first tap places a platform and the second places none.
		Play.Do("tap 200 600", "tap 600 600");
		Assert.Equal(new Vector3(200, 600, ItemSpawnManager.ITEM_Z), Play.Find("platform").transform.position);
		Assert.Null(Play.Find("platform:2"));

		ninja.transform.position = new Vector3(200, 750, 0);
		body.useGravity = true;
		Play.Do("wait 1");
		// The ninja comes to rest at 600 + 15 + 40 = 655, above the platform at y 600.
		Assert.Equal(600 + 15 + 40, ninja.transform.position.y, 1);
	}

	[Fact]
	public void AnAllItemsLevelLaysOutItsItemsAndEndsWhenNoneAreLeft() {
		// Level 6 lays out 12 items. Touching 11 leaves 1 and counts 11 collected, and the last
		// one ends the level.
		Round(GameManager.Steer.TOUCH, 6);
		Assert.Equal(12, spawner.GetItemsCount());
		for (int i = 0; i < 11; i++) {
			Touch(Play.Find("bronze_coin"));
		}
		Assert.Equal(1, spawner.GetItemsCount());
		Assert.Equal(11, GameManager.Level.ValuesCollected);
		Touch(Play.Find("bronze_coin"));
		Play.Do("wait 1");
		Assert.Equal(0, spawner.GetItemsCount());
		Assert.NotNull(Play.Find("level_end_menu"));
	}

	[Fact]
	public void ShurikensFlyAcrossAndHitAndFansBlowTheNinjaUpAndCount() {
		Round(GameManager.Steer.TOUCH, 8);
		GameObject shuriken = Timed(ref SpawnParams.SPAWN_SURVIVE_SHURIKENS, "shuriken");
		float x = shuriken.transform.position.x;
		Play.Do("wait 0.6");
		// Over 0.6 s the shuriken covers GScreen.width divided by SHURIKEN_LIVE_TIME, times 0.6.
		Assert.Equal(GScreen.width / SpawnParams.SHURIKEN_LIVE_TIME * 0.6f, Mathf.Abs(shuriken.transform.position.x - x), 0);
		Touch(shuriken);
		Assert.Equal(2, hud.Lifes);

		Round(GameManager.Steer.TOUCH, 12);
		Assert.Null(Play.Find("shuriken"));
		GameObject fan = Timed(ref SpawnParams.SPAWN_SURVIVE_FANS, "fan");
		Touch(fan);
		Play.Do("wait 0.02");
		// The fan pushes the ninja up faster than a tap's force would.
		Assert.True(body.velocity.y > GameContstants.FORCE_VALUE_);
		Assert.True(Play.Printed("[sound] fan 1"));
		Assert.Equal(1, GameManager.Level.ValuesCollected);
		Assert.Null(Play.Find("level_end_menu"));
		// The ninja is first moved off the fan at 100, 1100 so the next Touch counts as a fresh
		// contact. One life left then decides the stars.
		ninja.transform.position = new Vector3(100, 1100, 0);
		hud.Lifes = 1;
		Play.Do("wait 0.02");
		Touch(fan);
		Assert.NotNull(Play.Find("level_end_menu"));

		// One life left: one star, saved, and the next level opens.
		Play.Do("wait 0.6");
		Assert.True(Play.Find("level_end_menu/star_1").activeInHierarchy);
		Assert.False(Play.Find("level_end_menu/star_2").activeInHierarchy);
		Assert.Equal(1, PersistentManager.GetLevelResults(GameUtils.EpisodeType.VILLAGE, 12).Stars);
		// A lock value of 13 means level 13 is now open.
		Assert.Equal(13, PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.VILLAGE));
		Play.Do("press level_end_menu/btn_next", "wait 0.6");
		Assert.Equal("LEVEL 13", Play.Shown("level_intro_menu/level_txt"));
		Assert.Equal("Make 3 combos in 90 s", Play.Shown("level_intro_menu/goal_txt"));
	}
}
