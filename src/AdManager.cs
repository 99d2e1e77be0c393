using UnityEngine;

/// <summary>
/// Lives across scenes. The banner calls are static and do nothing while ads are disabled.
/// </summary>
public class AdManager : MonoBehaviour
{
	private static bool BANNER_ACTIVATED = false;
	
	private void Awake()
	{
		// Set enabled from PersistentManager for future releases, if we decide to provide feature to disable ads.
		GameContstants.ADS_ENABLED = PersistentManager.GetAdEnabled();
		
		GameObject adManager = GameObject.Find("ad_manager");
		// If an object named ad_manager already exists, this copy removes itself.
		if(adManager != null)
		{
			Destroy(gameObject);
		}
	}
	
	private void Start()
	{
		DontDestroyOnLoad(gameObject);
	}

	// Update is called once per frame
	private void Update()
	{
		
	}
	
	public static void HideAd(bool shouldHide)
	{
		if(!GameContstants.ADS_ENABLED)
		{
			return;
		}
		
		if(shouldHide)
		{
			Adunion4Unity.Instance.closeBannerAd();
		}
		else
		{
			Adunion4Unity.Instance.showBannerAd(7);
		}
	}
	
	/// <summary>
	/// In the HD scheme GScreen.width is always 800, so this returns 90. Widths not listed also get
	/// 90; for example, 480 gets 70.
	/// </summary>
	public static float GetBannerHeight()
	{
		// 320x50 on android but 50 just dont match on 60's resolution / corona HD
		if(GScreen.width == 320f)
		{
			return 50;
		}
		else if(GScreen.width == 360f)
		{
			return 50;
		}
		else if(GScreen.width == 480f)
		{
			return 70;
		}
		else if(GScreen.width == 720f)
		{
			return 90;
		}
		else if(GScreen.width == 768f)
		{
			return 90;
		}
		else if(GScreen.width == 800f)
		{
			return 90;
		}
		else if(GScreen.width == 600f)
		{
			return 90;
		}
		return 90;
	}
}
