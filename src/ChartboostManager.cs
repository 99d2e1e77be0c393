/*
 * Shows interstitial ads when GameContstants.CHARTBOOST_ENABLED is set, either on every call or,
 * for menus, only every few calls by a static counter. The object survives scene loads.
 */
using UnityEngine;

public class ChartboostManager : MonoBehaviour
{
	public static int CB_COUNTER_FOR_MENU = 4;
	public static int SHOW_CB_THRESHOLD_FOR_MENU = 4;
	
	private void OnEnable()
	{
	}
	
	private void Start()
	{
		DontDestroyOnLoad(gameObject);
		
		Debug.Log("Interstial manager started !");
	}
	
	private void Update()
	{

	}
	
	public static void ShowInterstial(string adunionDescription)
	{
		if(!GameContstants.CHARTBOOST_ENABLED)
		{
			return;
		}
		
		Adunion4Unity.Instance.showInterstitialAd(adunionDescription);
	}
	
	public static void ShowInterstialSometimesForMenu(string adunionDescription)
	{
		if(!GameContstants.CHARTBOOST_ENABLED)
		{
			return;
		}
		
		if(GameContstants.GAME_COUNT <= 1)
		{
			return;
		}
		
		// The counter starts at the threshold, so the first eligible call shows an ad. After the
		// reset to 0, every fourth call shows one.
		CB_COUNTER_FOR_MENU++;
		
		if(CB_COUNTER_FOR_MENU >= SHOW_CB_THRESHOLD_FOR_MENU)
		{
			Adunion4Unity.Instance.showInterstitialAd(adunionDescription);
			
			CB_COUNTER_FOR_MENU = 0;
		}
	}
}
