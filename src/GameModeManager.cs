/*
 * Handles the mode choice screen. The buttons set the matching GameManager statics for campaign or
 * endless play and load the next scene, while GoBack and the Android back key return to the main
 * menu.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour
{
    private bool escapePressed = false;

    private void Awake()
    {
        LocalizeScene();
    }

	// Use this for initialization
	void Start () {
        PortingHelper.RescaleBackground(GameObject.Find("background").transform);
	}
	
	// Update is called once per frame
	void Update () {
        // handle to back button on android
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            // The flag is never cleared here, so only the first back press starts a load.
            if (!escapePressed)
            {
                escapePressed = true;

                Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
            }
        }
	}

    public void CampaignMode()
    {
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        GameManager.GameType = GameManager.Type.TYPE_LEVEL;
        Application.LoadLevel(PortingHelper.GetLevelId("campaign_selection"));
    }

    public void EndlessMode()
    {
        // Endless play fixes the steering to PADDLE and clears any chosen level before the episode
        // picker opens.
        GameManager.SteerMode = GameManager.Steer.PADDLE;

        GameManager.GameType = GameManager.Type.TYPE_ENDLESS;
        GameManager.Level = null;
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        Application.LoadLevel(PortingHelper.GetLevelId("episode_selection"));
    }

    public void GoBack()
    {
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        Application.LoadLevel(PortingHelper.GetLevelId("main_menu"));
    }

    public void LocalizeScene()
    {
        if (!LocaleManager.NON_DEFAULT) return;

        bool isHD = PortingHelper.isHD();

        // In a non-default locale the title image is destroyed, and the text objects below get
        // translated strings with HD-dependent last arguments.
        Destroy(GameObject.Find("game_modes_label"));

        LocaleManager.SetText("game_modes_label_txt", "game_modes", true, isHD ? 0.8f : 0.6f);
        LocaleManager.SetText("campaign_mode_text", "campaign_mode", true, isHD ? 1f : 0.7f);
        LocaleManager.SetText("endless_mode_text", "endless_mode", true, isHD ? 1f : 0.7f);
    }
}
