/*
 * Boots the game from the splash scene. Awake resolves the resolution scheme, loads locale texts,
 * saved settings and level data, places the background under the camera, and instantiates the two
 * ad manager prefabs. Start spawns the company logo with id 0. Each LogoController reports back
 * through LogoShown, which spawns the game logo with id 1 and, once that one finishes, loads the
 * main menu.
 */
using UnityEngine;

public class SplashManager : MonoBehaviour {
	public GameObject gameLogoPrefabHD;
	public GameObject companyLogoPrefabHD;
	public GameObject gameLogoPrefabNormal;
	public GameObject companyLogoPrefabNormal;
	public GameObject backgroundHD;
	public GameObject backgroundNormal;
	
	private MusicManager musicManager;
	public TextAsset levelXml;
	public TextAsset localizationXml;
	private Transform cameraTransform;
	public static float SPLASH_NATIVE_X, SPLASH_NATIVE_Y;
	
	public GameObject adManagerPrefab;
	public GameObject chartBoostManagerPrefab;
	
	/// <summary>
	/// SetupResolution must run first. It sets SPLASH_NATIVE_X/Y, used for the background position,
	/// and cameraTransform, used as the background's parent.
	/// </summary>
	private void Awake() {
		SetupResolution();
		
		LocaleManager.ResolveLocale();
		LocaleManager.LoadTexts(localizationXml);
		
		PersistentManager.SetupMusicAndSound();
		PersistentManager.SetupEndlessEpisodeLocks();
		PersistentManager.SetupEndlessAchievements();
		
		GameContstants.SetUpGravityAndForce();
		
		// Load levels for campaign stats
		LevelDictionary.LoadLevels(levelXml);
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Set the background
		GameObject background;
		Vector3 bgPosition = new Vector3(SplashManager.SPLASH_NATIVE_X/2, SplashManager.SPLASH_NATIVE_Y/2, 500f);
		if(PortingHelper.isHD())
		{
			background = Instantiate(backgroundHD, bgPosition, Quaternion.identity) as GameObject;
		}
		else
		{
			background = Instantiate(backgroundNormal, bgPosition, Quaternion.identity) as GameObject;
		}
		background.transform.parent = cameraTransform;
		
		// Example: a rescale factor of 1.11 gives 1.11 * 480 / 800 = 0.666 on each axis.
		if(PortingHelper.SCHEME_HD)
		{
			background.transform.localScale = new Vector3(PortingHelper.BG_RESCALE_FACTOR * 480/800, PortingHelper.BG_RESCALE_FACTOR * 480/800, PortingHelper.BG_RESCALE_FACTOR * 480/800);
		}
		
		Instantiate(adManagerPrefab);
		Instantiate(chartBoostManagerPrefab);
		
		PersistentManager.IncreaseGameCount();
	}
	
	private void SetupResolution()
	{
		tk2dCamera cameraTkData = GameObject.Find("main_camera").GetComponent<tk2dCamera>();
		cameraTransform = cameraTkData.transform;
		
		Vector2 targerResolution = cameraTkData.TargetResolution;		
		Debug.Log("TARGET_RESOLUTION_X -> " + targerResolution.x);
		Debug.Log("TARGET_RESOLUTION_Y -> " + targerResolution.y);
		
		PortingHelper.ResolveResolutionScheme(targerResolution);
		if(PortingHelper.SCHEME_HD)
		{
			Debug.Log("RESOLUTION_SCHEME -> HD");
		}
		else
		{
			Debug.Log("RESOLUTION_SCHEME -> MIDLOW");
		}
		
		Vector2 nativeResolution = cameraTkData.NativeResolution;
		SplashManager.SPLASH_NATIVE_X = nativeResolution.x;
		SplashManager.SPLASH_NATIVE_Y = nativeResolution.y;
		
		// This is to overcome lack of memory, so we load game resolution's in HD
		if(PortingHelper.SCHEME_HD)
		{
			// In the HD scheme, game coordinates use a fixed 800x1280 space whatever the native
			// size. Otherwise they follow the camera's native resolution.
			GScreen.width = 800;
			GScreen.height = 1280;
		}
		else
		{
			GScreen.width = nativeResolution.x;
			GScreen.height = nativeResolution.y;
		}
		
		Debug.Log("GScreen.width -> " + GScreen.width);
		Debug.Log("GScreen.height -> " + GScreen.height);
		
		if(PortingHelper.SCHEME_HD)
		{
			// 1280 / 480 = 2.666, 1136 / 480 = 2.366 for 5 inch, 1280 / 1040 = 1.23
			// 1280/800 = 1.6
			PortingHelper.BG_RESCALE_FACTOR = targerResolution.y / targerResolution.x / 1.6f;
			
			// 0.09999 -> 0.1 e.g.
			PortingHelper.BG_RESCALE_FACTOR = Mathf.Round(PortingHelper.BG_RESCALE_FACTOR * 100) / 100;
			// Targets whose height/width is below 1.6 are clamped to 1. For example, 1040x1280
			// gives 0.77.
			if(PortingHelper.BG_RESCALE_FACTOR < 1)
			{
				PortingHelper.BG_RESCALE_FACTOR = 1;
			}
		}
		
		Debug.Log("BG_RESCALE_FACTOR -> "+PortingHelper.BG_RESCALE_FACTOR+" | SCHEME_HD -> "+PortingHelper.SCHEME_HD);
	}
	
	private void Start()
	{
		GameObject companyLogo;
		if(PortingHelper.isHD())
		{
			companyLogo = Instantiate(companyLogoPrefabHD) as GameObject;
		}
		else
		{
			companyLogo = Instantiate(companyLogoPrefabNormal) as GameObject;
		}
		companyLogo.GetComponent<LogoController>().LogoId = 0;
		companyLogo.transform.parent = cameraTransform;
	}
	
	private void Update()
	{
		
	}
	
	/// <summary>
	/// Drives the logo sequence. Id 0 spawns the game logo as id 1 under the camera. Id 1 stops
	/// running tweens, only logging a failure, then loads the main menu. Any other id does nothing.
	/// </summary>
	public void LogoShown(int logoId)
	{
		if(logoId == 0)
		{
			GameObject gameLogo;
			if(PortingHelper.isHD())
			{
				gameLogo = Instantiate(gameLogoPrefabHD) as GameObject;
			}
			else
			{
				gameLogo = Instantiate(gameLogoPrefabNormal) as GameObject;
			}
			gameLogo.GetComponent<LogoController>().LogoId = 1;
			gameLogo.transform.parent = cameraTransform;
		}
		else if(logoId == 1)
		{
			try
			{
				iTween.Stop();
			}
			catch(System.Exception)
			{
				Debug.LogError("Failed to stop itween");
			}
			
			Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
		}
	}
	
	
}
