/*
 * Runs one game scene in either level or endless mode. Awake works out the episode from the scene
 * name, finds the scene objects and builds the list of ninja listeners. Start then resets gravity,
 * force, the HUD and the menus. Ninja events arrive through the INinjaListener methods, are
 * applied to the HUD and then passed on to each entry in ninjaListeners. Endless mode either
 * respawns a ninja or ends the game based on lives left, while level mode sends every end
 * condition through ShowEndLevelMenu. Game type, level, steer mode and episode are static, so they
 * outlive this component, and Awake reads them as already set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implements INinjaListener so the ninja can report to this object, which then relays each event
/// to the registered listeners. The menu tweens call back methods such as PauseMenuOut,
/// GameOverMenuIn, GameOverMenuOut and RatingMenuOut by string name, so renaming them silently
/// breaks the flow.
/// </summary>
public class GameManager : MonoBehaviour, INinjaListener {

	#region Public properties

	/// <summary>
	/// Static backing field, so the chosen mode survives scene loads and is visible through
	/// GameType to any code without a reference to this object.
	/// </summary>
	private static Type _type;

	private static Level _lvl;

	private static Steer _steerMode;

	public GameObject comboTextPrefab;

	public GameObject ninjaPrefab;

	private NinjaManager ninjaManager;

	private HudManager hudManager;

	private ItemSpawnManager spawnManager;

	/// <summary>
	/// Holds the last value returned by NinjaManager.UpdateForce in UpdateGravityAndForce.
	/// </summary>
	private float currentForce = 0;

	/// <summary>
	/// Order of entries is the order of notification: dragon eyes (village only), then the HUD,
	/// then the spawn manager, then the paddle if one is created. This object is not in the list,
	/// so relaying never calls its own handlers again.
	/// </summary>
	private LinkedList<INinjaListener> ninjaListeners;

	/// <summary>
	/// Makes GravityLevelTextShown spawn the ninja and show tips only once per reset; ResetGame
	/// sets it back to true.
	/// </summary>
	private bool firstNinjaSpawn = true;

	/// <summary>
	/// Never reset by ResetGame, so the pause button is shifted up by the banner height only once
	/// for the life of the scene.
	/// </summary>
	private bool firstPlay = true;

	public GameObject gravityLevelTextPrefab;

	private static GameUtils.EpisodeType _episode;

	private int _gravityLevel;

	private GameObject pauseButton;

	private GameObject pauseMenu;

	private GameObject gameOverMenu;

	private GameObject ratingMenu;

	public GameObject levelIntroMenuPrefab;

	private LevelMenuManager levelIntroManager;

	public GameObject levelEndMenuPrefab;

	private LevelMenuManager levelEndManager;

	/// <summary>
	/// Latch that makes ShowEndLevelMenu act once per attempt, even if a timeout, a collection and
	/// a ninja death all arrive; ResetGame clears it in level mode.
	/// </summary>
	private bool levelEndMenuShown = false;

	public GameObject paddleNormal;

	public GameObject paddleHD;

	private GameObject paddle;

	public GameObject noSpikesWallPrefab;

	private Transform noSpikesWallTransfom;

	private Transform spikesTransform;

	public GameObject tipMenuPrefab;

	private TipMenuController tipMenuController;

	/// <summary>
	/// Set by ReplayLevel and cleared by PlayNextLevel; while true, GravityLevelTextShown skips the
	/// level tips.
	/// </summary>
	private bool levelReplayed = false;

	private Transform cameraTransform;

	/// <summary>
	/// Edge latch for Update, so one gravity threshold crossing raises GravityLevel only once
	/// rather than every frame.
	/// </summary>
	private bool gravityLevelTextShown;

	/// <summary>
	/// Accumulates frame time so the item count is polled every 0.3 seconds instead of every frame.
	/// </summary>
	private float checkItemsTime;

	/// <summary>
	/// When true, Update polls the spawn manager's item count to detect a cleared level; ResetGame
	/// clears it.
	/// </summary>
	public bool isCollectAllItemsLevelCheck;

	/// <summary>
	/// Stops the item poll from reporting the end of the level more than once.
	/// </summary>
	private bool noItemsToCollectReported;

	/// <summary>
	/// Runtime steering mode; in level mode it is copied from LevelDef.Steer in Awake and
	/// ResetGame.
	/// </summary>
	public enum Steer {
		TOUCH,
		PADDLE
	}

	public static Type GameType {
		get {
			return _type;
		}
		set {
			_type = value;
		}
	}

	public static Level Level {
		get {
			return _lvl;
		}
		set {
			_lvl = value;
		}
	}

	public static Steer SteerMode {
		get {
			return _steerMode;
		}
		set {
			_steerMode = value;
		}
	}

	public static GameUtils.EpisodeType Episode {
		get {
			return _episode;
		}
		set {
			_episode = value;
		}
	}

	/// <summary>
	/// Per-scene counter shown on the gravity banner; it starts at 1 in endless mode or at the
	/// level's value, and Update increments it.
	/// </summary>
	public int GravityLevel {
		get {
			return _gravityLevel;
		}
		set {
			_gravityLevel = value;
		}
	}

	public enum Type {
		TYPE_LEVEL,
		TYPE_ENDLESS
	}

	public Transform GetCameraTransform() {
		return cameraTransform;
	}

	#endregion

	#region Unity Methods

	/// <summary>
	/// Order matters here. SetupEpisode must run before the spikes lookup, because the spike object
	/// name depends on Episode. LocalizeScene and the menu lookups must run before ResetGame
	/// deactivates the menus, since GameObject.Find only returns active objects. ninjaListeners
	/// must exist before CreatePaddle adds to it.
	/// </summary>
	void Awake() {
		// The camera transform is used as parent for everything instantiated here (wall, paddle,
		// ninja, menus), so they stay fixed relative to the view.
		cameraTransform = GameObject.Find("main_camera").GetComponent<tk2dCamera>().transform;

		// Force music to play in all game levels
		MusicManager.GetInstance().ResumeMusic();

		// Hide ad
		AdManager.HideAd(false);

		
		
		SetupEpisode();
		LocalizeScene();

		// Transform background
		PortingHelper.RescaleBackground(GameObject.Find("layer_1").transform);

		// Set spikes reference
		if (Episode == GameUtils.EpisodeType.VILLAGE) {
			spikesTransform = GameObject.Find("village_spikes").transform;
		} else if (Episode == GameUtils.EpisodeType.FOREST) {
			spikesTransform = GameObject.Find("jungle_spikes").transform;
		} else if (Episode == GameUtils.EpisodeType.VOLCANO) {
			spikesTransform = GameObject.Find("volcano_spikes").transform;
		}

		// Spikes start hidden below the screen, and the invisible wall is raised in their place.
		SpikesDown();

		// Create and setup invisible wall
		noSpikesWallTransfom = ((GameObject) Instantiate(noSpikesWallPrefab, PortingHelper.GetNoSpikesWallPos(), Quaternion.identity)).transform;
		noSpikesWallTransfom.parent = cameraTransform;
		NoSpikesWallUp();

		ninjaListeners = new LinkedList<INinjaListener>();

		// Subscribe to dragon eyes
		if (Episode == GameUtils.EpisodeType.VILLAGE) {
			DragonEyesController deController = GameObject.Find("dragon_eyes").GetComponent<DragonEyesController>();
			// Only the village scene has dragon eyes, so only there do they receive ninja events.
			ninjaListeners.AddLast(deController);
		}
			
		// Subscribe HudManager
		hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
		ninjaListeners.AddLast(hudManager);

		// Subscribe SpawnManager
		spawnManager = GetComponent<ItemSpawnManager>();
		ninjaListeners.AddLast(spawnManager);

		//==========================
		// IN-GAME MENUS - DISABLE UNTIL THEY ARE NEEDED
		//==========================

		// Game pause button
		pauseButton = GameObject.Find("pause");
		GameUtils.AssignTargetToButtons(pauseButton, this.gameObject);

		// Pause menu
		pauseMenu = GameObject.Find("pause_menu");
		GameUtils.AssignTargetToButtons(pauseMenu, this.gameObject);

		// Game Over menu
		gameOverMenu = GameObject.Find("game_over_menu");
		GameUtils.AssignTargetToButtons(gameOverMenu, this.gameObject);

		// Rating menu
		ratingMenu = GameObject.Find("rating_menu");
		GameUtils.AssignTargetToButtons(ratingMenu, this.gameObject);

		
			
		// Guess steer mode
		if (GameType == Type.TYPE_LEVEL) {
			if (Level.SteerMode == LevelDef.Steer.TOUCH) {
				SteerMode = Steer.TOUCH;
			} else {
				SteerMode = Steer.PADDLE;
			}
		}

		// In endless mode the paddle exists from the start; in level mode PlayLevel creates it
		// after the intro menu is dismissed.
		if (SteerMode == Steer.PADDLE && GameType == Type.TYPE_ENDLESS) {
			CreatePaddle();
		}

		
	}

	// Use this for initialization
	void Start () {
		// ResetGame needs the HUD and menu references found in Awake, and in level mode it creates
		// the levelIntroManager that is shown just below.
		ResetGame();
		if (GameType == Type.TYPE_ENDLESS) {
			ShowGravityLevelText();
		} else if (GameType == Type.TYPE_LEVEL) {
			// Level mode hides pause and waits on the intro menu; PlayLevel continues from there.
			EnablePauseButton(false);
			levelIntroManager.Show();
		}
	}
	#endregion

	#region Paddle

	/// <summary>
	/// Picks the HD or normal prefab, parents it to the camera and registers its PaddleController
	/// so it receives ninja events; DestroyPaddle undoes both steps.
	/// </summary>
	private void CreatePaddle() {
		if (PortingHelper.isHD()) {
			paddle = Instantiate(paddleHD) as GameObject;
		} else {
			paddle = Instantiate(paddleNormal) as GameObject;
		}
		
		paddle.transform.parent = cameraTransform;
		ninjaListeners.AddLast(paddle.GetComponent<PaddleController>());
	}

	private void DestroyPaddle() {
		// Removed from the listener list before destruction so later relays never reach a
		// destroyed controller.
		ninjaListeners.Remove(paddle.GetComponent<PaddleController>());
		Destroy(paddle);
	}

	#endregion

	#region Show/Hide stuff

	/// <summary>
	/// Places the spikes off-screen below at fixed per-episode offsets, with larger offsets for the
	/// HD scheme. An episode outside the three leaves the position unchanged.
	/// </summary>
	private void SpikesDown() {

		if (PortingHelper.SCHEME_HD) {
			if (Episode == GameUtils.EpisodeType.VILLAGE) {
				spikesTransform.localPosition = new Vector3 (0.0f, -900f, 0);
			} else if (Episode == GameUtils.EpisodeType.FOREST) {
				spikesTransform.localPosition = new Vector3 (0.0f, -1000f, 0);
			} else if (Episode == GameUtils.EpisodeType.VOLCANO) {
				spikesTransform.localPosition = new Vector3 (0.0f, -950f, 0);
			}
		} else {
			if (Episode == GameUtils.EpisodeType.VILLAGE) {
				spikesTransform.localPosition = new Vector3 (0.0f, -550f, 0);
			} else if (Episode == GameUtils.EpisodeType.FOREST) {
				spikesTransform.localPosition = new Vector3 (0.0f, -600f, 0);
			} else if (Episode == GameUtils.EpisodeType.VOLCANO) {
				spikesTransform.localPosition = new Vector3 (0.0f, -600f, 0);
			}
		}
	}

	public void SpikesUp(float upTime) {
		SpikesUp(upTime, 0);
	}

	/// <summary>
	/// Tweens the spikes to a per-episode world height, keeping the current world x and z. For the
	/// village with ads enabled, a fifth of the banner height is added to the base. For example, a
	/// non-HD base of 90 and a banner height of 100 give a target of 110. The delay key is only
	/// passed when it is positive.
	/// </summary>
	public void SpikesUp(float upTime, float delayTime) {
		Vector3 spikesPosition = spikesTransform.position;
		float ypos = 0;
		if (Episode == GameUtils.EpisodeType.VILLAGE) {
			float basePos = PortingHelper.isHD() ? 100 : 90;
			ypos = GameContstants.ADS_ENABLED ? basePos + AdManager.GetBannerHeight () / 5.0f : basePos;
		} else if (Episode == GameUtils.EpisodeType.FOREST) {
			ypos = 0f;
		} else if (Episode == GameUtils.EpisodeType.VOLCANO) {
			ypos = 40.0f;
		}
		if (delayTime > 0) {
			iTween.MoveTo(spikesTransform.gameObject, iTween.Hash("x", spikesPosition.x,
	                                                                "y", ypos,
	                                                                "z", spikesPosition.z,
	                                                                "time", upTime,
	                                                                "delay", delayTime));
		} else {
			iTween.MoveTo(spikesTransform.gameObject, iTween.Hash("x", spikesPosition.x,
	                                                                "y", ypos,
	                                                                "z", spikesPosition.z,
	                                                                "time", upTime));
		}
		
	}

	/// <summary>
	/// Centres the invisible wall horizontally and drops it to y -200, out of play; this happens
	/// whenever the spikes rise.
	/// </summary>
	private void NoSpikesWallDown() {
		noSpikesWallTransfom.localPosition = new Vector3(GScreen.width / 2.0f, -200, 0);
	}

	/// <summary>
	/// Raises the invisible wall to y 90 to stand in while the spikes are down.
	/// </summary>
	private void NoSpikesWallUp() {
		noSpikesWallTransfom.localPosition = new Vector3(GScreen.width / 2.0f, 90.0f, 0);

	}
	#endregion

	#region Behaviour methods

	/// <summary>
	/// Restores the starting state for a new attempt. In endless mode, gravity and force come from
	/// per-episode constants, with forest values as fallback for any other episode. In level mode
	/// they come from GravityAndForceHelper using the level's gravity level and episode. In both
	/// modes the HUD, the lives and the three in-game menus are reset.
	/// </summary>
	private void ResetGame() {
		firstNinjaSpawn = true;
		if (GameType == Type.TYPE_ENDLESS) {
			if (Episode == GameUtils.EpisodeType.VILLAGE) {
				Physics.gravity = new Vector3(0, GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE, 0);
				GameContstants.FORCE_VALUE_ = GameContstants.FORCE_VALUE_ON_START_VILLAGE;
			} else if (Episode == GameUtils.EpisodeType.FOREST) {
				Physics.gravity = new Vector3(0, GameContstants.INITIAL_GRAVITY_VALUE_FOREST, 0);
				GameContstants.FORCE_VALUE_ = GameContstants.FORCE_VALUE_ON_START_FOREST;
			} else if (Episode == GameUtils.EpisodeType.VOLCANO) {
				Physics.gravity = new Vector3(0, GameContstants.INITIAL_GRAVITY_VALUE_VOLCANO, 0);
				GameContstants.FORCE_VALUE_ = GameContstants.FORCE_VALUE_ON_START_VOLCANO;
			} else {
				Physics.gravity = new Vector3(0, GameContstants.INITIAL_GRAVITY_VALUE_FOREST, 0);
				GameContstants.FORCE_VALUE_ = GameContstants.FORCE_VALUE_ON_START_FOREST;
			}
			
			
			GravityLevel = 1;
		} else if (GameType == Type.TYPE_LEVEL) {
			GameContstants.FORCE_VALUE_ = GravityAndForceHelper.GetInitialForce(Level.GravityLevel, Level.Episode);
			Physics.gravity = new Vector3(0, GravityAndForceHelper.GetInitialGravity(Level.GravityLevel, Level.Episode), 0);

			GravityLevel = Level.GravityLevel;
			levelEndMenuShown = false;

			// Clears the level's progress counters, such as ValuesCollected, that the end checks
			// below compare against.
			Level.ResetLevel();
			isCollectAllItemsLevelCheck = false;
			noItemsToCollectReported = false;

			// Fan-survival levels get an 8 second air tunnel time; all other levels get 10.
			if (Level.SurviveType == LevelDef.Survive.FANS) {
				GameContstants.AIR_TUNNEL_TIME = 8.0f;
			} else {
				GameContstants.AIR_TUNNEL_TIME = 10.0f;
			}
		}


		hudManager.Lifes = GameContstants.INIT_LIFE_COUNT;
		hudManager.ResetHud();

		gameOverMenu.GetComponent<GameOverManager>().ResetGameOverMenu();
		
		// Twice the screen width puts the menus fully off-screen to the right, which is where the
		// slide-in tweens start and the slide-out tweens return to.
		Vector3 farRight = new Vector3(GScreen.width * 2, GScreen.height / 2, 0);

		// Setup pause menu
		pauseMenu.transform.position = farRight;
		pauseMenu.SetActiveRecursively(false);

		// Setup game over menu
		gameOverMenu.transform.position = farRight;
		gameOverMenu.SetActiveRecursively(false);

		// Setup rating menu
		ratingMenu.transform.position = farRight;
		ratingMenu.SetActiveRecursively(false);


		if (GameType == Type.TYPE_LEVEL) {
			// Setup level into menu
			GameObject placedLevelIntroMenu = Instantiate(levelIntroMenuPrefab) as GameObject;
			placedLevelIntroMenu.transform.parent = cameraTransform;
			levelIntroManager = placedLevelIntroMenu.GetComponent<LevelMenuManager>();
			levelIntroManager.LevelMenuType = LevelMenuManager.LevelMenu.INTRO;
		}


		if (GameType == Type.TYPE_LEVEL) {
			SpikesDown();
			NoSpikesWallUp();
		}

		// Guess steer mode
		if (GameType == Type.TYPE_LEVEL) {
			if (Level.SteerMode == LevelDef.Steer.TOUCH) {
				SteerMode = Steer.TOUCH;
			} else {
				SteerMode = Steer.PADDLE;
			}
		}

		

	}

	/// <summary>
	/// Shows the gravity-level banner with the current GravityLevel; it is called at game start, on
	/// replay and each time Update detects a new threshold.
	/// </summary>
	public void ShowGravityLevelText() {
		GameObject gravityLevelTextObject = Instantiate(gravityLevelTextPrefab) as GameObject;
		gravityLevelTextObject.transform.parent = cameraTransform;
		GravityLevelTextController glCtrl = gravityLevelTextObject.GetComponent<GravityLevelTextController>();
		glCtrl.GravityLevel = GravityLevel;
	}

	/// <summary>
	/// On the first call after a reset, this shifts the pause button (first play only), shows a tip
	/// for levels 1, 3, 5, 11 and 16 unless the level is a replay, and spawns the ninja after half
	/// a second. In endless mode the spikes rise and the wall drops on every call.
	/// </summary>
	public void GravityLevelTextShown() {
		if (firstNinjaSpawn) {
			firstNinjaSpawn = false;

			if (firstPlay) {
				Vector3 pausePos = pauseButton.transform.position;
				pauseButton.transform.position = new Vector3(pausePos.x, pausePos.y + AdManager.GetBannerHeight(), pausePos.z);
				firstPlay = false;
			}


			if (GameType == Type.TYPE_LEVEL && !levelReplayed) {
				GameObject placedTipMenu = null;
				if (Level.LevelNum == 1) {
					placedTipMenu = Instantiate(tipMenuPrefab) as GameObject;

					tipMenuController = placedTipMenu.GetComponent<TipMenuController>();
					tipMenuController.TipType = TipMenuController.Tip.TOUCH;
				} else if (Level.LevelNum == 3) {
					placedTipMenu = Instantiate(tipMenuPrefab) as GameObject;
					tipMenuController = placedTipMenu.GetComponent<TipMenuController>();
					tipMenuController.TipType = TipMenuController.Tip.SPIKES;
				} else if (Level.LevelNum == 5) {
					placedTipMenu = Instantiate(tipMenuPrefab) as GameObject;
					tipMenuController = placedTipMenu.GetComponent<TipMenuController>();
					tipMenuController.TipType = TipMenuController.Tip.PADDLE;
				} else if (Level.LevelNum == 11 || Level.LevelNum == 16) {
					placedTipMenu = Instantiate(tipMenuPrefab) as GameObject;
					tipMenuController = placedTipMenu.GetComponent<TipMenuController>();
					tipMenuController.TipType = TipMenuController.Tip.LANTERN;
				}

				if (placedTipMenu != null) {
					placedTipMenu.transform.parent = cameraTransform;
					tipMenuController.Show();
				}
			}
			StartCoroutine(SpawnNinja(0.5f));
		}
		if (GameType == Type.TYPE_ENDLESS) {
			SpikesUp(0.5f);
			NoSpikesWallDown();
		}
	}

	/// <summary>
	/// In level mode the spikes only rise once the player first taps the ninja. On 600x1024 screens
	/// the rise waits 0.3 seconds first. Levels without spikes keep the wall up instead, and any
	/// visible tip is dismissed.
	/// </summary>
	public void NinjaFirstTapped() {
		if (GameType == Type.TYPE_LEVEL) {
			if (Level.HasSpikes) {
				if (PortingHelper.Is600x1024()) {
					SpikesUp(0.5f, 0.3f);
				} else {
					SpikesUp(0.5f);
				}
				
				NoSpikesWallDown();
			} else {
				NoSpikesWallUp();
				SpikesDown();
			}

			if (tipMenuController != null) {
				tipMenuController.MoveAwayAndDestroy();
			}

					
		}
	}

	/// <summary>
	/// Listeners are told of the spawn before ninjaManager is assigned, so a listener's
	/// NinjaSpawned cannot rely on this object's ninjaManager yet.
	/// </summary>
	private IEnumerator SpawnNinja(float delay) {

		yield return new WaitForSeconds (delay);
		GameObject ninja = Instantiate(ninjaPrefab) as GameObject;
		ninja.transform.parent = cameraTransform;
		foreach (INinjaListener listener in ninjaListeners) {
			listener.NinjaSpawned();
		}

		ninjaManager = ninja.GetComponent<NinjaManager>();
		
	}
	#endregion

	#region INinjaListener methods

	public void NinjaHit(){
		// The life is taken before relaying, so the HUD's own NinjaHit handler already sees the
		// reduced count.
		hudManager.Lifes--;

		foreach (INinjaListener listener in ninjaListeners) {
			listener.NinjaHit();
		}
	}

	public void NinjaImpaled() {
		// Impalement costs a life only in endless mode; in level mode the event is just relayed.
		if (GameType == Type.TYPE_ENDLESS) {
			hudManager.Lifes--;
		}
		foreach (INinjaListener listener in ninjaListeners) {
			listener.NinjaImpaled();
		}
	}

	/// <summary>
	/// Listeners are skipped when null. In endless mode with lives left, the rate menu may take the
	/// place of the respawn. At zero lives the game is over. In level mode every ninja loss is a
	/// failure, unless the level-end latch already recorded a result.
	/// </summary>
	public void NinjaDestroyed(){
		foreach (INinjaListener listener in ninjaListeners) {
			if (listener != null) {
				listener.NinjaDestroyed();
			}
		}

		if (GameType == Type.TYPE_ENDLESS) {
			if (hudManager.Lifes > 0) {
				bool rateMenuShown = PersistentManager.ShowRateMenu();
				if (rateMenuShown) {
					ShowRatingMenu();
				} else {
					StartCoroutine(SpawnNinja(0.5f));
				}
				
			} else {
				hudManager.GameOver = true;
				ShowGameOverMenu();
				
			}
			
		} else if (GameType == Type.TYPE_LEVEL) {
			ShowEndLevelMenu(false);
		}
	}

	/// <summary>
	/// Empty because this object is not in its own listener list and has nothing to do when a ninja
	/// appears.
	/// </summary>
	public void NinjaSpawned() {

	}
	#endregion

	#region GravityAndForceUpdates

	/// <summary>
	/// Gravity is negative and UpdateGravityAndForce makes it more negative. Once it is below the
	/// episode's starting value, a y that is an exact multiple of GRAVITY_NEXT_TRESHOLD raises the
	/// level once, and any other value re-arms the latch. For example, if the threshold were 5, y
	/// at -20 would trigger once, y at -21 would re-arm, and -25 would trigger again.
	/// </summary>
	void Update() {
		float gi;
		if (Episode == GameUtils.EpisodeType.VILLAGE) {
			gi = GameContstants.INITIAL_GRAVITY_VALUE_VILLAGE;
		} else if (Episode == GameUtils.EpisodeType.FOREST) {
			gi = GameContstants.INITIAL_GRAVITY_VALUE_FOREST;
		} else if (Episode == GameUtils.EpisodeType.VOLCANO) {
			gi = GameContstants.INITIAL_GRAVITY_VALUE_VOLCANO;
		} else {
			gi = GameContstants.INITIAL_GRAVITY_VALUE_FOREST;
		}
		
		if (Physics.gravity.y < gi) {
			if (Physics.gravity.y % GameContstants.GRAVITY_NEXT_TRESHOLD == 0) {
				if (!gravityLevelTextShown) {
					gravityLevelTextShown = true;
					GravityLevel++;
					ShowGravityLevelText();
				}
			} else {
				gravityLevelTextShown = false;
			}
		}

		// Runs only for collect-all levels. A count of 0 always ends the level as a success. A
		// count of 1 ends it only when beer or heavy armor is on.
		if (isCollectAllItemsLevelCheck && !noItemsToCollectReported) {
			checkItemsTime += Time.deltaTime;

			if (checkItemsTime > 0.3f) {
				checkItemsTime = 0.0f;

				int totalItemCount = spawnManager.GetItemsCount();

				if (totalItemCount == 1) {
					if (Level.BeerOn || Level.HeavyOn) {
						noItemsToCollectReported = true;
						ShowEndLevelMenu(true);
					}
				}

				if (totalItemCount == 0) {
					noItemsToCollectReported = true;
					ShowEndLevelMenu(true);
					
				}
			}

			
		}
	}

	/// <summary>
	/// Increasing gravity on every ninja raise
	/// </summary>
	public void UpdateGravityAndForce() {

		// Each call lowers gravity y by GRAVITY_INCREMENT_VALUE, keeping x and z, which is what
		// drives Update's threshold check. A ninja must already have spawned, since ninjaManager
		// is used here.
		Vector3 gravity = Physics.gravity;
		float gv = Physics.gravity.y;
		gv -= GameContstants.GRAVITY_INCREMENT_VALUE;
		Vector3 newGravity = new Vector3(gravity.x, gv, gravity.z);
		Physics.gravity = newGravity;

		currentForce = ninjaManager.UpdateForce();
	}

	#endregion

	#region game-flow stuff

	public void EnablePauseButton(bool enable) {
		pauseButton.SetActiveRecursively(enable);
	}

	/// <summary>
	/// The tween ignores time scale because time is frozen to zero right after it starts.
	/// fixedDeltaTime is zeroed too, which stops physics steps. An interstitial is requested with
	/// the "gamepause" placement.
	/// </summary>
	public void PauseGame() {
		EnablePauseButton(false);
		pauseMenu.SetActiveRecursively(true);
		Vector3 middle = new Vector3(GScreen.width / 2, GScreen.height / 2, 0);
		iTween.MoveTo(pauseMenu, iTween.Hash("x", middle.x,
		                                     "y", middle.y,
		                                     "z", middle.z,
		                                     "time", 0.5f,
		                                     "ignoretimescale", true));

		// Pause time
		Time.timeScale = 0;
		Time.fixedDeltaTime = 0;
		ChartboostManager.ShowInterstial("gamepause");
	}

	/// <summary>
	/// Time stays frozen until the slide-out finishes and PauseMenuOut runs; the tween must ignore
	/// time scale or it would never progress.
	/// </summary>
	public void ResumeGame() {
		iTween.MoveTo(pauseMenu, iTween.Hash("x", GScreen.width * 2,
		                                     "ignoretimescale", true,
		                                     "time", 0.5f,
		                                     "oncompletetarget", this.gameObject,
		                                     "oncomplete", "PauseMenuOut"));
	}

	/// <summary>
	/// Called by iTween through the "oncomplete" name; restores the pause button and normal time,
	/// using the project's fixed timestep rather than zero.
	/// </summary>
	private void PauseMenuOut() {
		EnablePauseButton(true);
		pauseMenu.SetActiveRecursively(false);
		Time.timeScale = 1;
		Time.fixedDeltaTime = GameContstants.DEFAULT_FIXED_TIMESTAMP;
	}

	/// <summary>
	/// A failure to stop tweens is only logged, so leaving still proceeds. Time scale is restored
	/// before loading because it persists across scenes. Endless best scores are saved first.
	/// </summary>
	public void GoToMenu() {
		try {
			iTween.Stop();
		} catch (Exception) {
			Debug.LogError("Failed to stop itween");
		}
		Time.timeScale = 1;
		Time.fixedDeltaTime = GameContstants.DEFAULT_FIXED_TIMESTAMP;

		SavePointsAndGravity();

		if (GameType == Type.TYPE_LEVEL) {
			CampaignSelectionManager.episodeOnFocus = Episode;
			Application.LoadLevel(PortingHelper.GetLevelId("campaign_selection"));
		} else {
			Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
		}

	}

	/// <summary>
	/// High scores are set up before the slide-in, and counting starts only when the menu arrives,
	/// through the GameOverMenuIn callback.
	/// </summary>
	private void ShowGameOverMenu() {
		EnablePauseButton(false);
		gameOverMenu.SetActiveRecursively(true);
		gameOverMenu.GetComponent<GameOverManager>().SetupHighs();
		Vector3 middle = new Vector3(GScreen.width / 2, GScreen.height / 2, 0);
		iTween.MoveTo(gameOverMenu, iTween.Hash("x", middle.x,
		                                        "y", middle.y,
		                                        "z", middle.z,
		                                        "time", 0.5f,
		                                        "oncompletetarget", this.gameObject,
		                                        "oncomplete", "GameOverMenuIn"));
	}

	/// <summary>
	/// The bonus hint inside the rating menu is hidden every time the menu is shown.
	/// </summary>
	private void ShowRatingMenu() {
		EnablePauseButton(false);
		ratingMenu.SetActiveRecursively(true);

		GameUtils.FindChild(ratingMenu, "get_bonus_txt", false).active = false;
		

		Vector3 middle = new Vector3(GScreen.width / 2, GScreen.height / 2, 0);
		iTween.MoveTo(ratingMenu, iTween.Hash("x", middle.x,
		                                        "y", middle.y,
		                                        "z", middle.z,
		                                        "time", 0.5f));
	}

	public void GameOverMenuIn() {
		gameOverMenu.GetComponent<GameOverManager>().StartCounting();
	}

	/// <summary>
	/// Slides the game-over menu out, and GameOverMenuOut then resets the game. Because ResetGame
	/// sets firstNinjaSpawn, the next GravityLevelTextShown spawns a ninja again.
	/// </summary>
	public void Replay() {
		iTween.MoveTo(gameOverMenu, iTween.Hash("x", GScreen.width * 2,
		                                        "ignoretimescale", true,
		                                        "time", 0.5f,
		                                        "oncompletetarget", this.gameObject,
		                                        "oncomplete", "GameOverMenuOut"));
	}

	public void GameOverMenuOut() {
		EnablePauseButton(true);
		ResetGame();
		ShowGravityLevelText();
	}

	public void PlayLevel() {
		PlayLevel(false);
	}

	/// <summary>
	/// Ignored in endless mode. A replay skips dismissing the intro. Up to 8 burgers, heavies or
	/// beers are spawned, in that order of precedence.
	/// </summary>
	private void PlayLevel(bool replay) {
		if (GameType == Type.TYPE_ENDLESS) {
			return;
		}

		
		EnablePauseButton(true);
		if (!replay) {
			levelIntroManager.MoveAwayAndDestroy();
		}
		
		ShowGravityLevelText();

		// Spawn burgers or beers or heavy armor
		if (Level.BurgerOn) {
			spawnManager.SpawnBurgers(8);
		} else if (Level.HeavyOn) {
			spawnManager.SpawnHeavies(8);
		} else if (Level.BeerOn) {
			spawnManager.SpawnBeers(8);
		}

		// Spawn all items at once, or not
		if (Level.CollectType == LevelDef.Collect.ALL_ITEMS) {
			spawnManager.SpawnAllItemsAtOnce(Level.ValuesToCollect);
		}

		// The static SpawnParams are rewritten on every play, so one level's values do not carry
		// into the next.
		SpawnParams.SPAWN_MAGNET_DFLT = 25;
		SpawnParams.SPAWN_MAGNET = 25;
		SpawnParams.SPAWN_MAGNET_POINTS = 0;

		SpawnParams.SPAWN_PURSE_DFLT = 30;
		SpawnParams.SPAWN_PURSE = 30;
		SpawnParams.SPAWN_PURSE_POINTS = 0;

		if (Level.LevelNum == 32) {
			spawnManager.SpawnHeavies(2);
			spawnManager.SpawnBeers(2);
		}

		if (Level.LevelNum == 36) {
			spawnManager.SpawnBeers(3);
			spawnManager.SpawnHeavies(1);
			spawnManager.SpawnGoldBarNoConstraints();
		}

		if (Level.LevelNum == 37) {
			spawnManager.SpawnPlatformIndependently();
		}

		if (Level.LevelNum == 38) {
			spawnManager.SpawnPlatformIndependently();
		}

		if (Level.LevelNum == 39) {
			StartCoroutine(spawnManager.SpawnPlatformIndependently(5));
			spawnManager.SpawnHeavies(2);
			spawnManager.SpawnBeers(2);
		}

		if (Level.LevelNum == 44) {
			SpawnParams.SPAWN_DEP_OBST = 10;
			SpawnParams.SPAWN_DEP_OBST_DFLT = 10;
			SpawnParams.SPAWN_DEP_OBST_POINTS = 0;
		} else {
			SpawnParams.SPAWN_DEP_OBST = 30;
			SpawnParams.SPAWN_DEP_OBST_DFLT = 30;
			SpawnParams.SPAWN_DEP_OBST_POINTS = 10;
		}

		// Level 46 overrides the obstacle values just set above. For example, level 46 first gets
		// 30/30/10 from the else branch and then 15/15/0 here.
		if (Level.LevelNum == 46) {
			SpawnParams.SPAWN_HEAVY_DFLT = 15;
			SpawnParams.SPAWN_HEAVY = 15;
			SpawnParams.SPAWN_HEAVY_POINTS = 0;

			SpawnParams.SPAWN_DEP_OBST = 15;
			SpawnParams.SPAWN_DEP_OBST_DFLT = 15;
			SpawnParams.SPAWN_DEP_OBST_POINTS = 0;
		} else {
			SpawnParams.SPAWN_HEAVY_DFLT = 70;
			SpawnParams.SPAWN_HEAVY = 70;
			SpawnParams.SPAWN_HEAVY_POINTS = 500;
		}

		if (Level.LevelNum == 59) {
			SpawnParams.SPAWN_ARMOR_DFLT = 15;
			SpawnParams.SPAWN_ARMOR = 15;
			SpawnParams.SPAWN_ARMOR_POINTS = 0;
		} else {
			SpawnParams.SPAWN_ARMOR_DFLT = 80;
			SpawnParams.SPAWN_ARMOR = 80;
			SpawnParams.SPAWN_ARMOR_POINTS = 100;
		}

		// Armor values are 15 for level 59, 40 for level 60 and 80 otherwise. For level 59 this
		// block is skipped, because the else-if condition is false, so the 15 set above stays. For
		// level 60 the block above sets 80 and this one sets 40.
		if (Level.LevelNum == 60) {
			SpawnParams.SPAWN_ARMOR_DFLT = 40;
			SpawnParams.SPAWN_ARMOR = 40;
			SpawnParams.SPAWN_ARMOR_POINTS = 0;
		} else if (Level.LevelNum != 59) {
			SpawnParams.SPAWN_ARMOR_DFLT = 80;
			SpawnParams.SPAWN_ARMOR = 80;
			SpawnParams.SPAWN_ARMOR_POINTS = 100;
		}

		// Paddles are created per play here and destroyed by ShowEndLevelMenu, so each attempt
		// gets a fresh one.
		if (SteerMode == Steer.PADDLE) {
			CreatePaddle();
		}

		
	}

	/// <summary>
	/// Dismisses the outro, resets, marks the level as a replay so tips are skipped, then plays at
	/// once without waiting on the intro.
	/// </summary>
	public void ReplayLevel() {
		levelEndManager.MoveAwayAndDestroy();
		ResetGame();
		levelReplayed = true;
		PlayLevel(true);
	}

	public void PlayNextLevel() {

		// The rate menu takes precedence over moving on; its Rate and Later handlers call back
		// into this method.
		bool rateMenuShown = PersistentManager.ShowRateMenu();

		if (rateMenuShown) {
			levelEndManager.MoveAwayAndDestroy();
			ShowRatingMenu();
		} else {
			levelReplayed = false;

			// before level N =21
			if (Level.LevelNum == 20) {
				CampaignSelectionManager.episodeOnFocus = GameUtils.EpisodeType.FOREST;
				Application.LoadLevel(PortingHelper.GetLevelId("campaign_selection"));
				return;
			}
			
			// before level N = 41
			if (Level.LevelNum == 40) {
				CampaignSelectionManager.episodeOnFocus = GameUtils.EpisodeType.VOLCANO;
				Application.LoadLevel(PortingHelper.GetLevelId("campaign_selection"));
				return;
			}

			if (Level.LevelNum == 60) {
				CampaignSelectionManager.episodeOnFocus = GameUtils.EpisodeType.VOLCANO;
				Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
				return;
			}

			// The next level's definition gets this scene's episode, which ResetGame then uses for
			// gravity and force.
			Level = LevelDictionary.GetNextLevel(Level.LevelNum, Episode);
			Level.Episode = Episode;

			if (Level.CollectType == LevelDef.Collect.ALL_ITEMS) {
				int allItemsCount = GameUtils.GetAllItemsCount(Level.AllItemsType);

				// A count of -1 keeps the level's own ValuesToCollect.
				if (allItemsCount != -1) {
					Level.ValuesToCollect = allItemsCount;
				}
				
			}

			if (levelEndManager != null) {
				levelEndManager.MoveAwayAndDestroy();
			}
			
			ResetGame();
			EnablePauseButton(false);
			levelIntroManager.Show();
		}
	}

	/// <summary>
	/// The saved score includes points still pending in PointsToAppend. Only endless mode saves,
	/// per episode; level mode saves nothing here.
	/// </summary>
	public void SavePointsAndGravity() {
		float points = hudManager.Points + hudManager.PointsToAppend;
		float gravityLevel = hudManager.GravityLevel;

		if (GameType == Type.TYPE_ENDLESS) {
			if (Episode == GameUtils.EpisodeType.VILLAGE) {
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM, points, true);
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VILLAGE_BEST_GRAVITY_PARAM, gravityLevel, true);
			}

			if (Episode == GameUtils.EpisodeType.FOREST) {
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_FORREST_BEST_SCORE_PARAM, points, true);
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_FORREST_BEST_GRAVITY_PARAM, gravityLevel, true);
			}

			if (Episode == GameUtils.EpisodeType.VOLCANO) {
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VOLCANO_BEST_SCORE_PARAM, points, true);
				PersistentManager.SaveFloatValue(PersistentManager.ENDLESS_VOLCANO_BEST_GRAVITY_PARAM, gravityLevel, true);
			}
		}
	}

	/// <summary>
	/// Matches the scene name by prefix; a name matching none keeps the previous static Episode.
	/// </summary>
	private static void SetupEpisode() {
		string currentLevelName = Application.loadedLevelName;

		if (currentLevelName.StartsWith("village")) {
			Episode = GameUtils.EpisodeType.VILLAGE;
		} else if (currentLevelName.StartsWith("forrest")) {
			Episode = GameUtils.EpisodeType.FOREST;
		} else if (currentLevelName.StartsWith("volcano")) {
			Episode = GameUtils.EpisodeType.VOLCANO;
		}

		Debug.Log("SELECTED EPISODE -> " + currentLevelName);
	}

	public static bool isVillage() {
		return Episode == GameUtils.EpisodeType.VILLAGE;
	}

	public static bool isForrest() {
		return Episode == GameUtils.EpisodeType.FOREST;
	}

	public static bool isVolcano() {
		return Episode == GameUtils.EpisodeType.VOLCANO;
	}
	#endregion

	#region Rating stuff

	/// <summary>
	/// The menu slides out first. In endless mode a ninja is spawned, a bonus text appears and 1000
	/// points are queued through PointsToAppend. In level mode play moves on to the next level. The
	/// "gamescore" link call comes last in both modes.
	/// </summary>
	public void Rate() {
		PersistentManager.SetRated();

		RatingMenuGoOut();
		if (GameType == Type.TYPE_ENDLESS) {
			// Spawn extra ninja
			StartCoroutine(SpawnNinja(0.5f));

			// Show extra points text
			GameObject comboText = Instantiate(comboTextPrefab, new Vector3(GScreen.width / 2.0f, GScreen.height / 2.0f, 0), Quaternion.identity) as GameObject;
			comboText.transform.parent = cameraTransform;
			ComboTextController ctc = comboText.GetComponent<ComboTextController>();
			ctc.Points = 1000;
			ctc.ComboText = "^5!! MEGA BONUS !!";
			
			hudManager.PointsToAppend += 1000;
		} else {
			// Go to next level
			PlayNextLevel();
		}

		Adunion4Unity.Instance.linkTo("gamescore");
	}

	/// <summary>
	/// Endless mode respawns and slides the menu out; level mode goes straight to PlayNextLevel.
	/// </summary>
	public void Later() {
		if (GameType == Type.TYPE_ENDLESS) {
			// spawn ninja
			StartCoroutine(SpawnNinja(0.5f));
			// Show rate me menu
			RatingMenuGoOut();
		} else {
			// Go to next level
			PlayNextLevel();
		}
	}

	private void RatingMenuGoOut() {
		iTween.MoveTo(ratingMenu, iTween.Hash("x", GScreen.width * 2,
		                                        "ignoretimescale", true,
		                                        "time", 0.5f,
		                                        "oncompletetarget", this.gameObject,
		                                        "oncomplete", "RatingMenuOut"));
	}

	/// <summary>
	/// Called by iTween through the "oncomplete" name after the rating menu leaves.
	/// </summary>
	public void RatingMenuOut() {
		EnablePauseButton(true);
		ratingMenu.SetActiveRecursively(false);
	}
	#endregion

	#region Level Menus

	/// <summary>
	/// Acts once per attempt and only in level mode. It destroys the ninja and relays NinjaImpaled
	/// to the listeners. It then builds the outro menu, without a next button on failure, and
	/// removes the paddle. ninjaManager must be set before this runs.
	/// </summary>
	public void ShowEndLevelMenu(bool success) {
		if (GameType == Type.TYPE_ENDLESS) {
			return;
		}
		if (levelEndMenuShown) {
			return;
		}

		levelEndMenuShown = true;
		hudManager.GameOver = true;
		ninjaManager.DestroyNinja();
		foreach (INinjaListener listener in ninjaListeners) {
			listener.NinjaImpaled();
		}
		EnablePauseButton(false);

		
		GameObject placedLevelOutOfLivesmenu = Instantiate(levelEndMenuPrefab) as GameObject;
		placedLevelOutOfLivesmenu.transform.parent = cameraTransform;

		levelEndManager = placedLevelOutOfLivesmenu.GetComponent<LevelMenuManager>();
		levelEndManager.LevelMenuType = LevelMenuManager.LevelMenu.OUTRO;
		levelEndManager.Success = success;
		if (!success) {
			levelEndManager.RemoveNextButton();
		}
		levelEndManager.Show();

		// Destroy paddle if exists
		if (SteerMode == Steer.PADDLE) {
			DestroyPaddle();
		}
	}

	public void TimeIsUp() {
		if (GameType == Type.TYPE_ENDLESS) {
			return;
		}

		Debug.Log("!!!! TimeIsUp !!!!!");

		// Shuriken survival succeeds on timeout only when points are nonzero and the jump count is
		// nonzero; every other survive type fails when time runs out.
		if (Level.SurviveType == LevelDef.Survive.SHURIKENS) {
			if (hudManager.Points == 0 || Level.JumpNumber == 0) {
				ShowEndLevelMenu(false);
			} else {
				ShowEndLevelMenu(true);
			}
		} else {
			ShowEndLevelMenu(false);
		}
	}

	public void ValuesCollected(int values, LevelDef.Collect collectType) {
		if (GameType == Type.TYPE_ENDLESS) {
			return;
		}

		// Only values of the level's own collect type count. For example, with 10 to collect and 8
		// already collected, adding 3 gives 11, which ends the level as a success.
		if (collectType == Level.CollectType) {
			Level.ValuesCollected += values;

			// Check for point collection and update percentage bar
			if (Level.ValuesCollected >= Level.ValuesToCollect) {
				ShowEndLevelMenu(true);
			}
		}
	}

	public void FanCollected() {
		if (GameType == Type.TYPE_ENDLESS) {
			return;
		}
		if (Level.SurviveType == LevelDef.Survive.FANS) {
			Level.ValuesCollected++;

			// Fan levels complete when the collected count reaches FanActivationsNum.
			if (Level.ValuesCollected >= Level.FanActivationsNum) {
				Debug.Log("!!! GAME OVER !!! - ALL VALUES COLLECTED : " + Level.ValuesCollected + "/" + Level.ValuesToCollect);
				ShowEndLevelMenu(true);
			}
		}
	}

	/// <summary>
	/// Spikes are always on in endless mode; in level mode they follow the level's HasSpikes flag.
	/// </summary>
	public static bool SpikesEnabled() {
		return GameType == Type.TYPE_ENDLESS || (GameType == Type.TYPE_LEVEL && Level.HasSpikes);
	}

	public HudManager GetHudManager() {
		return hudManager;
	}
	#endregion

	#region localization

	private void LocalizeScene() {
		// Only non-default locales rewrite the menu texts, with smaller text scales on non-HD
		// screens.
		if (!LocaleManager.NON_DEFAULT) {
			return;
		}
		
		bool isHd = PortingHelper.isHD();

		// pause menu
		LocaleManager.SetTextForChild("pause_menu", "pause_text", "game_paused", true, isHd ? 1f : .7f);

		GameObject rm = GameObject.Find("rating_menu");
		LocaleManager.SetTextForChild(rm, "rate_us_text", "rate_us_text", true, isHd ? .8f : .7f);
		LocaleManager.SetTextForChild(rm, "get_bonus_txt", "get_bonus_txt", true, isHd ? .6f : .4f);
		LocaleManager.SetTextForChild(rm, "rate_txt", "rate_txt", true, isHd ? .7f : .5f);
		LocaleManager.SetTextForChild(rm, "later_txt", "later_txt", true, isHd ? .7f : .5f);
		
	}
	#endregion
}
