/*
 * Destroys its own object at wake-up when Facebook is disabled in GameContstants; otherwise
 * GoToFacebook opens the fan page address.
 */
using UnityEngine;

public class FacebookLogoController : MonoBehaviour
{
    public static string FAN_PAGE = "http://www.facebook.com/ExampleGameStudio";

	// Use this for initialization
    void Awake()
    {
        if (!GameContstants.FACEBOOK_ENABLED)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
	}

    public void GoToFacebook()
    {
        Application.OpenURL(FAN_PAGE);
    }

}
