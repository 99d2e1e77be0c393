using System.Collections;
using UnityEngine;

/// <summary>
/// Spawns the items of a round on the SpawnParams timers while a ninja lives, and on request (all
/// items at once, gold bars, platforms, coin blooms, bubble and burger queues). The SpawnParams
/// fields are read live, since GameManager rewrites several of them per level.
/// </summary>
public class ItemSpawnManager : MonoBehaviour, INinjaListener, ITouchListener {

	#region Item numbers

	/// <summary>
	/// Points of bronze, silver, gold, diamond, gold bar and purse (the first six Kind values).
	/// </summary>
	public static int[] POINTS = { 10, 20, 30, 50, 100, 50 };

	/// <summary>
	/// Seconds a bubble acts on the ninja, by ItemType: heavy, beer, gravity off (armor lasts until
	/// the next hit). A burger makes the ninja heavy for the heavy time.
	/// </summary>
	public static float[] ACTION_TIME = { 10.0f, 10.0f, 8.0f, 0.0f };

	/// <summary>
	/// Seconds a timed item (coin, gold bar, magnet, obstacle, bubble, burger) waits to be taken.
	/// </summary>
	public static float ITEM_LIVE_TIME = 8.0f;

	public static float PLATFORM_LIVE_TIME = 10.0f;

	/// <summary>
	/// A fan's push, in taps (FORCE_VALUE_).
	/// </summary>
	public static float FAN_PUSH = 1.5f;

	/// <summary>
	/// Speed of coins drawn to the ninja by a magnet, HD screen units per second.
	/// </summary>
	public static float MAGNET_SPEED = 600.0f;

	/// <summary>
	/// Radius of a coin bloom and the columns of an all-items layout (rows 12% of the height
	/// apart from 45% up).
	/// </summary>
	public static float BLOOM_RADIUS = 120.0f;

	public static int ALL_ITEMS_COLUMNS = 4;

	/// <summary>
	/// Items lie behind the ninja, so a tap on the ninja reaches it.
	/// </summary>
	public static float ITEM_Z = 50.0f;

	#endregion

	public GameObject bronzePrefab;
	public GameObject silverPrefab;
	public GameObject goldPrefab;
	public GameObject diamondPrefab;
	public GameObject goldBarPrefab;
	public GameObject pursePrefab;
	public GameObject magnetPrefab;
	public GameObject obstaclePrefab;
	public GameObject shurikenPrefab;
	public GameObject fanPrefab;
	public GameObject platformPrefab;
	public GameObject burgerPrefab;
	public GameObject heavyPrefab;
	public GameObject beerPrefab;
	public GameObject gravityOffPrefab;
	public GameObject armorPrefab;

	private GameManager gameManager;
	private HudManager hudManager;
	private ComboManager comboManager;
	private IngameMusicStore ingameMusic;
	private Transform cameraTransform;

	private bool ninjaAlive;

	// Seconds on each timer: bronze, silver, gold, diamond, magnet, purse, heavy, armor, gravity
	// off, obstacle, shurikens, fans.
	private float[] timers = new float[12];

	private float lastGoldBarTime = float.MinValue;
	private float lastPlatformTime = float.MinValue;

	private int burgersLeft;
	private int heaviesLeft;
	private int beersLeft;
	private ItemController burger;
	private ItemInBubbleWithActionController heavy;
	private ItemInBubbleWithActionController beer;

	private NinjaManager magnetNinja;
	private float magnetEnd;

	void Awake() {
		cameraTransform = GameObject.Find("main_camera").transform;
		gameManager = GetComponent<GameManager>();
		comboManager = GetComponent<ComboManager>();
		ingameMusic = GetComponent<IngameMusicStore>();
		hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
	}

	void Update() {
		if (!ninjaAlive) {
			return;
		}
		float points = RoundPoints();
		float level = Mathf.Max(1, gameManager.GravityLevel);
		bool campaign = GameManager.GameType == GameManager.Type.TYPE_LEVEL;
		LevelDef.Survive survive = campaign ? GameManager.Level.SurviveType : LevelDef.Survive.NONE;

		// An all-items level has its coins laid out, so no timed coins come to it.
		if (!campaign || GameManager.Level.CollectType != LevelDef.Collect.ALL_ITEMS) {
			SpawnCoinOnTimer(0, ItemController.Kind.BRONZE, SpawnParams.SPAWN_BRONZE, SpawnParams.SPAWN_BRONZE_MIN, level);
			SpawnCoinOnTimer(1, ItemController.Kind.SILVER, SpawnParams.SPAWN_SILVER, SpawnParams.SPAWN_SILVER_MIN, level);
			SpawnCoinOnTimer(2, ItemController.Kind.GOLD, SpawnParams.SPAWN_GOLD, SpawnParams.SPAWN_GOLD_MIN, level);
			SpawnCoinOnTimer(3, ItemController.Kind.DIAMOND, SpawnParams.SPAWN_DIAMOND, SpawnParams.SPAWN_DIAMOND_MIN, level);
		}
		if (Due(4, SpawnParams.SPAWN_MAGNET, SpawnParams.SPAWN_MAGNET_POINTS, points)) {
			SpawnItem(ItemController.Kind.MAGNET, RandomPosition(), ITEM_LIVE_TIME);
		}
		if (Due(5, SpawnParams.SPAWN_PURSE, SpawnParams.SPAWN_PURSE_POINTS, points)) {
			SpawnItem(ItemController.Kind.PURSE, RandomPosition(), SpawnParams.PURSE_LIVE_TIME);
		}
		if (Due(6, SpawnParams.SPAWN_HEAVY, SpawnParams.SPAWN_HEAVY_POINTS, points)) {
			SpawnBubble(ItemInBubbleWithActionController.ItemType.HEAVY);
		}
		if (Due(7, SpawnParams.SPAWN_ARMOR, SpawnParams.SPAWN_ARMOR_POINTS, points)) {
			SpawnBubble(ItemInBubbleWithActionController.ItemType.ARMOR);
		}
		if (Due(8, SpawnParams.SPAWN_DEP_BONUS, SpawnParams.SPAWN_DEP_BONUS_POINTS, points)) {
			SpawnBubble(ItemInBubbleWithActionController.ItemType.GRAVITY_OFF);
		}
		if (Due(9, SpawnParams.SPAWN_DEP_OBST, SpawnParams.SPAWN_DEP_OBST_POINTS, points)) {
			SpawnItem(ItemController.Kind.OBSTACLE, RandomPosition(), ITEM_LIVE_TIME);
		}
		if (survive == LevelDef.Survive.SHURIKENS && Due(10, SpawnParams.SPAWN_SURVIVE_SHURIKENS, 0, points)) {
			SpawnShuriken();
		}
		if (survive == LevelDef.Survive.FANS && Due(11, SpawnParams.SPAWN_SURVIVE_FANS, 0, points)) {
			SpawnItem(ItemController.Kind.FAN, PortingHelper.GetRandomPositionForLantern(ITEM_Z), GameContstants.AIR_TUNNEL_TIME);
		}

		// Queued burgers and bubbles come one at a time: the next once the last is gone or popped.
		if (burgersLeft > 0 && burger == null) {
			burgersLeft--;
			burger = SpawnItem(ItemController.Kind.BURGER, RandomPosition(), ITEM_LIVE_TIME);
		}
		if (heaviesLeft > 0 && (heavy == null || heavy.Popped)) {
			heaviesLeft--;
			heavy = SpawnBubble(ItemInBubbleWithActionController.ItemType.HEAVY);
		}
		if (beersLeft > 0 && (beer == null || beer.Popped)) {
			beersLeft--;
			beer = SpawnBubble(ItemInBubbleWithActionController.ItemType.BEER);
		}
	}

	/// <summary>
	/// Coin intervals shrink from the SpawnParams value toward its minimum as the gravity level
	/// rises: min + (value - min) / level.
	/// </summary>
	private void SpawnCoinOnTimer(int timer, ItemController.Kind kind, float interval, float min, float level) {
		if (Due(timer, min + (interval - min) / level, 0, 0)) {
			SpawnItem(kind, RandomPosition(), ITEM_LIVE_TIME);
		}
	}

	/// <summary>
	/// Runs the timer once the round's points reach minPoints; true (and restarts it) when the
	/// interval is up.
	/// </summary>
	private bool Due(int timer, float interval, float minPoints, float points) {
		if (points < minPoints) {
			return false;
		}
		timers[timer] += Time.deltaTime;
		if (timers[timer] < interval) {
			return false;
		}
		timers[timer] = 0;
		return true;
	}

	private float RoundPoints() {
		return hudManager.Points + hudManager.PointsToAppend;
	}

	private Vector3 RandomPosition() {
		return PortingHelper.GetRandomPosition(ITEM_Z);
	}

	#region Spawning

	private GameObject PrefabFor(ItemController.Kind kind) {
		switch (kind) {
			case ItemController.Kind.BRONZE:
				return bronzePrefab;
			case ItemController.Kind.SILVER:
				return silverPrefab;
			case ItemController.Kind.GOLD:
				return goldPrefab;
			case ItemController.Kind.DIAMOND:
				return diamondPrefab;
			case ItemController.Kind.GOLDBAR:
				return goldBarPrefab;
			case ItemController.Kind.PURSE:
				return pursePrefab;
			case ItemController.Kind.MAGNET:
				return magnetPrefab;
			case ItemController.Kind.OBSTACLE:
				return obstaclePrefab;
			case ItemController.Kind.SHURIKEN:
				return shurikenPrefab;
			case ItemController.Kind.FAN:
				return fanPrefab;
			case ItemController.Kind.PLATFORM:
				return platformPrefab;
			default:
				return burgerPrefab;
		}
	}

	private GameObject Place(GameObject prefab, Vector3 position) {
		GameObject go = Instantiate(prefab, position, Quaternion.identity) as GameObject;
		go.transform.parent = cameraTransform;
		return go;
	}

	/// <summary>
	/// An item of that kind at the position, gone after liveTime seconds (0: it stays).
	/// </summary>
	private ItemController SpawnItem(ItemController.Kind kind, Vector3 position, float liveTime) {
		ItemController item = Place(PrefabFor(kind), position).GetComponent<ItemController>();
		item.Spawner = this;
		item.LiveTime = liveTime;
		return item;
	}

	private ItemInBubbleWithActionController SpawnBubble(ItemInBubbleWithActionController.ItemType type) {
		GameObject prefab = armorPrefab;
		if (type == ItemInBubbleWithActionController.ItemType.HEAVY) {
			prefab = heavyPrefab;
		} else if (type == ItemInBubbleWithActionController.ItemType.BEER) {
			prefab = beerPrefab;
		} else if (type == ItemInBubbleWithActionController.ItemType.GRAVITY_OFF) {
			prefab = gravityOffPrefab;
		}
		ItemInBubbleWithActionController bubble = Place(prefab, RandomPosition()).GetComponent<ItemInBubbleWithActionController>();
		bubble.Spawner = this;
		return bubble;
	}

	/// <summary>
	/// A shuriken from a random side at a random height, crossing the screen in its live time.
	/// </summary>
	private void SpawnShuriken() {
		bool fromLeft = Random.Range(0, 2) == 0;
		Vector3 position = RandomPosition();
		position.x = fromLeft ? 0 : GScreen.width;
		ItemController shuriken = SpawnItem(ItemController.Kind.SHURIKEN, position, SpawnParams.SHURIKEN_LIVE_TIME);
		shuriken.Velocity = new Vector3((fromLeft ? 1 : -1) * GScreen.width / SpawnParams.SHURIKEN_LIVE_TIME, 0, 0);
	}

	/// <summary>
	/// n burgers, one at a time, while a ninja lives.
	/// </summary>
	public void SpawnBurgers(int count) {
		burgersLeft = count;
	}

	public void SpawnHeavies(int count) {
		heaviesLeft = count;
	}

	public void SpawnBeers(int count) {
		beersLeft = count;
	}

	/// <summary>
	/// Lays out count items of the level's AllItemsType in rows; they stay
	/// until taken. Then GameManager starts checking how many are left.
	/// </summary>
	public void SpawnAllItemsAtOnce(int count) {
		for (int i = 0; i < count; i++) {
			float x = GScreen.width * (i % ALL_ITEMS_COLUMNS + 1) / (ALL_ITEMS_COLUMNS + 1);
			float y = GScreen.height * (0.45f + 0.12f * (i / ALL_ITEMS_COLUMNS));
			SpawnItem(GameManager.Level.AllItemsType, new Vector3(x, y, ITEM_Z), 0).LaidOut = true;
		}
		gameManager.isCollectAllItemsLevelCheck = true;
	}

	/// <summary>
	/// A gold bar (a combo's reward), only while a ninja lives and when SPAWN_GOLDBARS seconds passed
	/// since the last one.
	/// </summary>
	public void SpawnGoldBar() {
		if (ninjaAlive && Time.time - lastGoldBarTime >= SpawnParams.SPAWN_GOLDBARS) {
			SpawnGoldBarNoConstraints();
		}
	}

	public void SpawnGoldBarNoConstraints() {
		lastGoldBarTime = Time.time;
		SpawnItem(ItemController.Kind.GOLDBAR, RandomPosition(), ITEM_LIVE_TIME);
	}

	public void SpawnPlatformIndependently() {
		SpawnItem(ItemController.Kind.PLATFORM, RandomPosition(), PLATFORM_LIVE_TIME);
	}

	/// <summary>
	/// count platforms, SPAWN_PLAT seconds apart.
	/// </summary>
	public IEnumerator SpawnPlatformIndependently(int count) {
		for (int i = 0; i < count; i++) {
			SpawnPlatformIndependently();
			yield return new WaitForSeconds(SpawnParams.SPAWN_PLAT);
		}
	}

	/// <summary>
	/// count coins of that kind (a Kind value) in a ring around a random point; they vanish after
	/// COIN_BLOOM_LIVE_TIME.
	/// </summary>
	public void SpawnCoinBloomIndependently(int count, int coinKind) {
		Vector3 center = RandomPosition();
		for (int i = 0; i < count; i++) {
			Vector3 offset = Quaternion.AngleAxis(360.0f * i / count, Vector3.forward) * Vector3.right * PortingHelper.X_Proportional(BLOOM_RADIUS);
			SpawnItem((ItemController.Kind) coinKind, center + offset, SpawnParams.COIN_BLOOM_LIVE_TIME);
		}
	}

	/// <summary>
	/// Spawned items still in play that a player collects: coins, gold bars, purses, magnets and
	/// unpopped bubbles (not obstacles, shurikens, fans, platforms or burgers).
	/// </summary>
	public int GetItemsCount() {
		int count = 0;
		foreach (ItemController item in cameraTransform.GetComponentsInChildren<ItemController>()) {
			if (item.kind <= ItemController.Kind.MAGNET) {
				count++;
			}
		}
		foreach (ItemInBubbleWithActionController bubble in cameraTransform.GetComponentsInChildren<ItemInBubbleWithActionController>()) {
			if (!bubble.Popped) {
				count++;
			}
		}
		return count;
	}

	#endregion

	#region What items do to the round

	/// <summary>
	/// A coin, gold bar or purse taken: its points, the level's goal and a combo hit.
	/// </summary>
	public void Collected(ItemController item) {
		int points = POINTS[(int) item.kind];
		hudManager.PointsToAppend += points;
		if (item.LaidOut) {
			gameManager.ValuesCollected(1, LevelDef.Collect.ALL_ITEMS);
		} else {
			gameManager.ValuesCollected(points, LevelDef.Collect.POINTS);
		}
		comboManager.AddComboItem(Time.time);
	}

	/// <summary>
	/// An obstacle or shuriken hit the ninja: armor takes the hit, else it costs a life.
	/// </summary>
	public void Hit(NinjaManager ninja) {
		if (ninja.Armored) {
			ninja.Armored = false;
		} else {
			gameManager.NinjaHit();
		}
	}

	public void FanActivated() {
		gameManager.FanCollected();
	}

	public void StartMagnet(NinjaManager ninja) {
		magnetNinja = ninja;
		magnetEnd = Time.time + SpawnParams.MAGNET_LIVE_TIME;
	}

	/// <summary>
	/// The ninja coins are drawn to, or null when no magnet is on.
	/// </summary>
	public NinjaManager MagnetNinja() {
		return Time.time < magnetEnd && magnetNinja != null ? magnetNinja : null;
	}

	public void PlaySound(IngameMusicStore.IngameSoundType type) {
		MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(type), 1);
	}

	#endregion

	#region Listeners

	/// <summary>
	/// A tap on empty space puts a platform there, once the round's points reach SPAWN_PLAT_POINTS
	/// and SPAWN_PLAT seconds passed since the last one.
	/// </summary>
	public void Touched(TouchController.TouchObject touch) {
		if (touch.phase != TouchPhase.Began || !ninjaAlive || RoundPoints() < SpawnParams.SPAWN_PLAT_POINTS
				|| Time.time - lastPlatformTime < SpawnParams.SPAWN_PLAT) {
			return;
		}
		lastPlatformTime = Time.time;
		SpawnItem(ItemController.Kind.PLATFORM, new Vector3(touch.position.x, touch.position.y, ITEM_Z), PLATFORM_LIVE_TIME);
	}

	public void NinjaHit() {
	}

	/// <summary>
	/// GameManager ends a campaign level with the HUD's GameOver set and an impaled event, an endless
	/// round with the last life's impalement: then the items and queues of the round are cleared.
	/// </summary>
	public void NinjaImpaled() {
		ninjaAlive = false;
		if (hudManager.GameOver || hudManager.Lifes <= 0) {
			burgersLeft = heaviesLeft = beersLeft = 0;
			foreach (MonoBehaviour item in cameraTransform.GetComponentsInChildren<MonoBehaviour>()) {
				if (item is ItemController || item is ItemInBubbleWithActionController) {
					Destroy(item.gameObject);
				}
			}
		}
	}

	public void NinjaDestroyed() {
		ninjaAlive = false;
	}

	public void NinjaSpawned() {
		ninjaAlive = true;
	}

	#endregion
}
