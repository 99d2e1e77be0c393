/*
 * Runs the main menu by sliding one "menu" object: GoToOptions moves it one screen width left,
 * GoToAbout one width right, and GoBack returns it to 0. Lantern buttons record presses through
 * SetPressed and check GetPressed to ignore taps while a slide runs. The slide completion
 * callbacks show the right exit or back button and clear the press. Awake restores the music and
 * sound toggles from PersistentManager, and Start handles ads after a short delay.
 */
using System;
using System.Collections;
using UnityEngine;

public class MainMenuManager : MonoBehaviour
{

    public enum MenuScreen
    {
        MAIN,
        OPTIONS,
        ABOUT
    }

    public enum ButtonType
    {
        NONE,
        PLAY,
        OPTIONS,
        ABOUT
    }

    /// <summary>
    /// Holds the last menu press. GetPressed returns a copy because this is a struct, so changes
    /// must go through SetPressed or ResetPressed.
    /// </summary>
    public struct Pressed
    {
        public bool isPressed;
        public ButtonType buttonType;
    }

    public GameObject adManagerPrefab;

	public GameObject chartBoostManagerPrefab;
		

    private Camera camera;

    /// <summary>
    /// Set when a slide starts, so the Android back key already treats the target screen as current
    /// while the slide is still running.
    /// </summary>
    private MenuScreen currentScreen;

    private Pressed pressed;

    /// <summary>
    /// Only mirrors the toggle state; setting it neither saves nor changes audio, which SetMusicOn
    /// and SetMusicOff do.
    /// </summary>
    public bool MusicEnabled
    {
        get
        {
            return _musicEnabled;
        }
        set
        {
            _musicEnabled = value;
        }
    }

    public bool SoundEnabled
    {
        get
        {
            return _soundEnabled;
        }
        set
        {
            _soundEnabled = value;
        }
    }
    private bool _musicEnabled;
    private bool _soundEnabled;

    private GameObject musicOff;
    private GameObject musicOn;
    private GameObject soundOff;
    private GameObject soundOn;

    private GameObject menu;

    private GameObject exit;
    private GameObject optionBack;
    private GameObject aboutBack;

    /// <summary>
    /// Blocks repeated Android back presses. Only GoBackComplete clears it, so it stays set after
    /// ExitGame.
    /// </summary>
    private bool escapePressed = false;

    private void Awake()
    {
        LocalizeScene();

        // disable facebook
        if(!GameContstants.FACEBOOK_ENABLED)
        {
            Destroy(GameObject.Find("facebook_logo"));
        }

        // initial screen
        currentScreen = MenuScreen.MAIN;

        camera = GetComponent<Camera>();

        // initialize sound - default on for now
        SoundEnabled = true;
        MusicEnabled = true;

        // Starts with no press recorded, so the first lantern tap is accepted.
        ResetPressed();

        // get reference to music on/off button
        musicOff = GameObject.Find("btn_music_off");
        musicOn = GameObject.Find("btn_music_on");

        // get reference to sound on/off button
        soundOff = GameObject.Find("btn_sound_off");
        soundOn = GameObject.Find("btn_sound_on");

        // update music on/off value with persistence value
        int musicValue = PersistentManager.GetMusic();
        Debug.Log("musicValue -> " + musicValue);
        // The toggle references found above must exist before this point. No stored value counts
        // as on, 0 and 1 pick off or on, and any other value leaves both buttons as the scene has
        // them. Because SetMusicOn and SetMusicOff save their value, the first launch also stores
        // 1.
        if (musicValue == PersistentManager.DEFAULT_PARAM_NO_VALUE)
        {
            SetMusicOn();
        }
        else
        {
            if (musicValue == 0) SetMusicOff();
            else if (musicValue == 1) SetMusicOn();
        }

        // update sound on/off value with persistence value
        int soundValue = PersistentManager.GetSound();
        Debug.Log("soundValue -> " + soundValue);
        if (soundValue == PersistentManager.DEFAULT_PARAM_NO_VALUE)
        {
            // default value is no value - just show on
            SetSoundOn();
        }
        else
        {
            if (soundValue == 0) SetSoundOff();
            else if (soundValue == 1) SetSoundOn();    
        }

		menu = GameObject.Find("menu");

        exit = GameObject.Find("btn_exit");
        optionBack = GameObject.Find("btn_options_back");
        aboutBack = GameObject.Find("btn_about_back");

        PortingHelper.RescaleBackground(GameObject.Find("background").transform);

        // SetActiveButton hides and shows exit, optionBack and aboutBack, so it has to run after
        // those lookups.
        SetActiveButton();
    }
	
	void Start()
	{
		// The coroutine waits 0.2 s before calling AdManager.HideAd(false) and the Chartboost menu
		// interstitial with the gamestart location.
		StartCoroutine(LoadAds());
	}
	
	IEnumerator LoadAds()
	{
		yield return new WaitForSeconds(0.2f);
		
		AdManager.HideAd(false);
		ChartboostManager.ShowInterstialSometimesForMenu("gamestart");
	} 
	
    public void HideButtons()
    {
        exit.SetActive(false);
        optionBack.SetActive(false);
        aboutBack.SetActive(false);
    }

    /// <summary>
    /// After hiding all three, only the button matching currentScreen is shown.
    /// </summary>
    public void SetActiveButton()
    {
        Debug.Log("SetActiveButton -> " + currentScreen);
        HideButtons();
        if (currentScreen == MenuScreen.MAIN)
        {
            exit.SetActive(true);
        }
        else if (currentScreen == MenuScreen.OPTIONS)
        {
            optionBack.SetActive(true);
        }
        else if (currentScreen == MenuScreen.ABOUT)
        {
            aboutBack.SetActive(true);
        }
    }

    private void Update()
    {
       // handle to back button on android
        if ( Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) )
        {
            if (!escapePressed)
            {
                escapePressed = true;

                // On the main screen back quits the app; on options or about it slides back to the
                // main screen.
                if (currentScreen == MenuScreen.MAIN)
                {
                    ExitGame();
                }
                else
                {
                    GoBack();
                }
            }
        }
    }

    public void ResetPressed()
    {
        pressed = new Pressed();
        pressed.isPressed = false;
        pressed.buttonType = ButtonType.NONE;
    }

    /// <summary>
    /// Called by a lantern on press. isPressed stays true until a completion callback calls
    /// ResetPressed, which is what blocks a second lantern during the slide.
    /// </summary>
    public void SetPressed(ButtonType buttonType)
    {
        pressed = new Pressed();
        pressed.isPressed = true;
        pressed.buttonType = buttonType;
    }

    public Pressed GetPressed()
    {
        return pressed;
    }

    public void ExitGame()
    {
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        Application.Quit();
    }

    public void GoToOptions()
    {
		Debug.Log("!!!!! GoToOptions -> " + GScreen.width);
        HideButtons();
        currentScreen = MenuScreen.OPTIONS;

		// Targets local x = -GScreen.width over 1 s. iTween then calls GoToOptionsComplete by name
		// on this object, so renaming it would leave the back button hidden.
		iTween.MoveTo(menu, iTween.Hash("time", 1, "x", -GScreen.width, "onComplete", "GoToOptionsComplete", "oncompletetarget", gameObject, "islocal", true));
    }
	
	void GoToOptionsComplete()
	{
		Debug.Log("!!!!! GoToOptions DONE");
        SetActiveButton();

        ResetPressed();
	}

    public void GoToAbout()
    {
        HideButtons();
        currentScreen = MenuScreen.ABOUT;

		// Same steps as GoToOptions, but with x = +GScreen.width (for example 480 for a width of
		// 480).
		iTween.MoveTo(menu, iTween.Hash("time", 1, "x", GScreen.width, "onComplete", "GoToAboutComplete", "oncompletetarget", gameObject, "islocal", true));
    }
	
	void GoToAboutComplete()
	{
        SetActiveButton();

        ResetPressed();
	}

    /// <summary>
    /// Stops every tween, including the endlessly looping lantern bobs, before loading mode
    /// selection; a failing Stop is only logged.
    /// </summary>
    public void Play()
    {
        try
        {
            iTween.Stop();
        }
        catch (Exception e)
        {
            Debug.LogError("Failed to stop itween");
        }

        Application.LoadLevel(PortingHelper.GetLevelId("mode_selection"));
    }

    public void GoBack()
    {
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        HideButtons();

        // Returns the menu to local x = 0 from either side. currentScreen is not changed until the
        // slide completes.
        iTween.MoveTo(menu, iTween.Hash("time", 1, "x", 0, "onComplete", "GoBackComplete", "oncompletetarget", gameObject, "islocal", true));
    }
	
	void GoBackComplete()
	{
		// Only after the slide do the screen, the back-key latch and the buttons return to the
		// main-menu state.
		currentScreen = MenuScreen.MAIN;
        escapePressed = false;
        SetActiveButton();
	}
	
	/// <summary>
	/// Saves 1 first, then swaps the visible toggle and resumes music through MusicManager.
	/// </summary>
	public void SetMusicOn()
	{
        PersistentManager.SaveMusic(1);

        MusicEnabled = true;
        musicOff.active = false;
        musicOn.active = true;

        MusicManager.GetInstance().ResumeMusic();
	}
	
	public void SetMusicOff()
	{
        PersistentManager.SaveMusic(0);

        MusicEnabled = false;
        musicOn.active = false;
        musicOff.active = true;
        MusicManager.GetInstance().PauseMusic();
	}
	
	/// <summary>
	/// The sound toggles only save the value and swap buttons; no audio call is made here.
	/// </summary>
	public void SetSoundOn()
	{
        PersistentManager.SaveSound(1);

        SoundEnabled = true;
        soundOff.active = false;
        soundOn.active = true;
	}
	
	public void SetSoundOff()
	{
        PersistentManager.SaveSound(0);

        SoundEnabled = false;
        soundOff.active = true;
        soundOn.active = false;
	}

    /// <summary>
    /// Runs only for a non-default locale. Each of the three screen roots is walked over every
    /// active Transform beneath it, root included, and each one is passed to ReplaceLabelToText for
    /// several label names; the Japanese and Korean branches use their own last argument.
    /// </summary>
    public void LocalizeScene()
    {
        if (!LocaleManager.NON_DEFAULT) return;

        bool isHD = PortingHelper.isHD();

        Transform[] ts = GameObject.Find("main_menu").GetComponentsInChildren<Transform>();
        foreach (Transform t in ts)
        {
            if(LocaleManager.JP)
            {
                LocaleManager.ReplaceLabelToText(t, "main_play_label", "main_play_label_txt", "play", isHD ? 0.7f : 0.6f);
            }
            else
            {
                LocaleManager.ReplaceLabelToText(t, "main_play_label", "main_play_label_txt", "play", isHD ? 1f : 0f);
            }

            if (LocaleManager.JP)
            {
                LocaleManager.ReplaceLabelToText(t, "main_options_label", "main_options_label_txt", "options", isHD ? 0.6f : 0.5f);
            }
            else
            {
                LocaleManager.ReplaceLabelToText(t, "main_options_label", "main_options_label_txt", "options", isHD ? 1f : 0f);
            }

            if (LocaleManager.JP)
            {
                LocaleManager.ReplaceLabelToText(t, "main_about_label", "main_about_label_txt", "about", isHD ? 0.6f : 0.5f);
            }
            else if (LocaleManager.KR)
            {
                LocaleManager.ReplaceLabelToText(t, "main_about_label", "main_about_label_txt", "about", 0.6f);
            }
            else
            {
                LocaleManager.ReplaceLabelToText(t, "main_about_label", "main_about_label_txt", "about", isHD ? 1f : 0f);
            }
        }

        Transform[] ts2 = GameObject.Find("options_menu").GetComponentsInChildren<Transform>();
        foreach (Transform t in ts2)
        {
            if(LocaleManager.JP)
            {
                LocaleManager.ReplaceLabelToText(t, "options_label_img", "options_label_txt", "options", isHD ? 0.6f : 0.5f);
            }
            else
            {
                LocaleManager.ReplaceLabelToText(t, "options_label_img", "options_label_txt", "options", isHD ? 1f : 0f);
            }
            
            LocaleManager.ReplaceLabelToText(t, "music_label", "music_label_txt", "music", isHD ? 0.7f : 0.6f);
            LocaleManager.ReplaceLabelToText(t, "sound_label", "sound_label_txt", "sound", isHD ? 0.7f : 0.6f);
        }

        Transform[] ts3 = GameObject.Find("about_menu").GetComponentsInChildren<Transform>();
        foreach (Transform t in ts3)
        {
            if(LocaleManager.JP)
            {
                LocaleManager.ReplaceLabelToText(t, "about_label_img", "about_label_txt", "about", isHD ? 0.6f : 0.5f);
            }
            else if (LocaleManager.KR)
            {
                LocaleManager.ReplaceLabelToText(t, "about_label_img", "about_label_txt", "about", 0.6f);
            }
            else
            {
                LocaleManager.ReplaceLabelToText(t, "about_label_img", "about_label_txt", "about", isHD ? 1f : 0f);
            }
            
            LocaleManager.ReplaceText(t, "about_text", "desc", isHD ? 0.4f : 0.35f);
        }
    }
}
