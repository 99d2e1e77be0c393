/*
 * Animates one splash logo. Start places it at the centre of the native screen with zero scale,
 * and iTween grows it to 1.5 times its normal scale. AppearScale then settles it back, and
 * LogoOnCenter finishes it. These steps chain through iTween onComplete method names, so renaming
 * those private methods breaks the chain. At the end the logo reports its id to
 * SplashManager.LogoShown and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class LogoController : MonoBehaviour
{
	private tk2dSprite sprite;
	private float width;
	[SerializeField]
	private int _logoId;
	public int LogoId {
		get { return _logoId;}
		set { _logoId = value;}
	}
	private float normalScale;
	private SplashManager splashManager;
	
	private void Start()
	{
		splashManager = GameObject.Find("main_camera").GetComponent<SplashManager>();
		
		if(PortingHelper.SCHEME_HD)
		{
			normalScale = 0.67f;
		}
		else
		{
			normalScale = 1f;
		}
		
		sprite = GetComponent<tk2dSprite>();
		width = sprite.GetBounds().size.x;
		
		transform.localScale = new Vector3(0f, 0f, 0f);
		transform.position = new Vector3(SplashManager.SPLASH_NATIVE_X/2, SplashManager.SPLASH_NATIVE_Y/2, 0f);
		// LogoId must be set before Start runs. SplashManager sets it right after Instantiate,
		// which is in time because Start runs later. Only logo 0 waits one second before growing.
		float delay = LogoId == 0 ? 1f : 0f;
		
		iTween.ScaleTo(gameObject, iTween.Hash("x", normalScale + normalScale/2, "y", normalScale + normalScale/2, "z", normalScale + normalScale/2, "time", 0.3f, "delay", delay, "easetype", iTween.EaseType.easeInQuart, "onComplete", "AppearScale"));
	}
	
	
	private void AppearScale()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", normalScale, "y", normalScale, "z", normalScale, "time", 0.3f, "easetype", iTween.EaseType.easeOutQuart, "onComplete", "LogoOnCenter"));
	}
	
	private void LogoOnCenter()
	{
		if(LogoId == 0)
		{
			iTween.MoveTo(gameObject, iTween.Hash("x", SplashManager.SPLASH_NATIVE_X + width, "y", SplashManager.SPLASH_NATIVE_Y/2, "z", 0, "delay", 0.1f, "time", 0.3f, "onComplete", "LogoShown"));
		}else if(LogoId == 1){
			StartCoroutine(WaitLogo());
		}
	}
	
	IEnumerator WaitLogo(){
		yield return new WaitForSeconds(0.5f);
		splashManager.LogoShown(LogoId);
		Destroy(gameObject);
	}
	
	private void LogoShown()
	{
		splashManager.LogoShown(LogoId);
		Destroy(gameObject);
	}
}
