/*
 * Runs the tutorial scene. A row of slides under tutorial_slides is shifted left one screen width
 * per step by iTween, while tutorialScreen tracks which slide is shown. Endless mode starts on a
 * controls-choice slide, where SetTouchOn and SetPaddleOn set GameManager.SteerMode. Campaign mode
 * skips that slide and hides the tutorial_1 variant that doesn't match the level's steer mode.
 * PlayGame loads the game scene for the current episode, GoBack returns to the selection scene,
 * and LocalizeObject replaces texts for non-default locales.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour 
{

    /// <summary>
    /// Order matches the slide order. Slide n sits at local x = -GScreen.width * n, which is where
    /// NextTutorial moves the row when entering it.
    /// </summary>
    public enum TutorialScreen
	{
		CHOOSE_CONTROLS,
		TUTORIAL_1,
		TUTORIAL_2,
		TUTORIAL_3,
		TUTORIAL_4
	}
	
	private Camera camera;
	private TutorialScreen tutorialScreen;
	private LanternLabelController lanternLabelController;
	/// <summary>
	/// Indicator objects for the two control choices. They are assigned only in endless mode.
	/// </summary>
	private GameObject onLeft;
	private GameObject onRight;
	private GameObject tutorialSlides;
	private bool escapePressed;
	
	private void Awake()
	{
		// Must run before anything below is deactivated, since GameObject.Find only returns active
		// objects and LocalizeObject looks up every slide by name.
		LocalizeObject();
		
		AdManager.HideAd(true);
		
		camera = GetComponent<Camera>();
		lanternLabelController = GameObject.Find("tutorial_lantern").GetComponent<LanternLabelController>();
		tutorialSlides = GameObject.Find("tutorial_slides");
		
		PortingHelper.RescaleBackground(GameObject.Find("background").transform);
		
		if(GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			tutorialScreen = TutorialScreen.CHOOSE_CONTROLS;
			onLeft = GameObject.Find("on_left");
			onRight = GameObject.Find("on_right");
			// Endless mode always starts with touch steering, so the check below always passes and
			// the touch indicator is shown.
			GameManager.SteerMode = GameManager.Steer.TOUCH;
			if(GameManager.SteerMode == GameManager.Steer.TOUCH)
			{
				onLeft.active = true;
				onRight.active = false;
			}
			
			// For these episodes the next button is hidden, so the slides cannot be advanced with
			// it.
			if(GameManager.Episode == GameUtils.EpisodeType.FOREST || GameManager.Episode == GameUtils.EpisodeType.VOLCANO)
			{
				GameObject.Find("next_button").SetActiveRecursively(false);
			}
			tutorialSlides.transform.localPosition = new Vector3(0, 0, 0);
		}
		else 
		{
			GameObject.Find("choose_controls").SetActiveRecursively(false);
			tutorialScreen = TutorialScreen.TUTORIAL_1;
			// Keeps only the tutorial_1 variant for the level's steer mode. Any other steer value
			// leaves both visible.
			if(GameManager.Level.SteerMode == LevelDef.Steer.TOUCH)
			{
				GameObject.Find("tutorial_1_paddle").SetActiveRecursively(false);
			}
			else if(GameManager.Level.SteerMode == LevelDef.Steer.PADDLE)
			{
				GameObject.Find("tutorial_1_touch").SetActiveRecursively(false);
			}
			// Campaign starts one screen to the left, showing TUTORIAL_1. For example, x = -480
			// when GScreen.width is 480. Endless starts at 0, the controls slide.
			tutorialSlides.transform.localPosition = new Vector3(-GScreen.width, 0, 0);
		}
	}
	
	private void Update()
	{
		// Back-key handling runs only on Android. escapePressed blocks repeat GoBack calls until
		// the new scene replaces this one.
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) && !escapePressed)
		{
			escapePressed = true;
			GoBack();
		}
	}
	
	/// <summary>
	/// Switches steering to paddle and swaps which indicator is shown. Requires onLeft and onRight,
	/// which Awake assigns only in endless mode.
	/// </summary>
	public void SetPaddleOn()
	{
		Debug.Log("SetPaddleOn");
		GameManager.SteerMode = GameManager.Steer.PADDLE;
		onLeft.active = false;
		onRight.active = true;
	}
	
	/// <summary>
	/// Mirror of SetPaddleOn for touch steering.
	/// </summary>
	public void SetTouchOn()
	{
		Debug.Log("SetTouchOn");
		GameManager.SteerMode = GameManager.Steer.TOUCH;
		onLeft.active = true;
		onRight.active = false;
	}

	/// <summary>
	/// Stops all tweens first; a failure there is only logged, so loading still proceeds. Endless
	/// mode picks the game scene from GameManager.Episode and campaign from
	/// CampaignSelectionManager.episodeOnFocus. If the episode matches none of the three, no scene
	/// loads and the music stays paused.
	/// </summary>
	public void PlayGame()
	{
		try
		{
			iTween.Stop();
		}
		catch(System.Exception)
		{
			Debug.LogError("Failed to stop itween");
		}
		
		// Sound
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP);
		
		// Pause the music
		MusicManager.GetInstance().PauseMusic();
		if(GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			if(GameManager.Episode == GameUtils.EpisodeType.VILLAGE)
			{
				Application.LoadLevel(PortingHelper.GetLevelId("village_game"));
			}
			else if(GameManager.Episode == GameUtils.EpisodeType.FOREST)
			{
				Application.LoadLevel(PortingHelper.GetLevelId("forrest_game"));
			}
			else if(GameManager.Episode == GameUtils.EpisodeType.VOLCANO)
			{
				Application.LoadLevel(PortingHelper.GetLevelId("volcano_game"));
			}
		}
		else 
		{
			if(CampaignSelectionManager.episodeOnFocus == GameUtils.EpisodeType.VILLAGE)
			{
				Application.LoadLevel(PortingHelper.GetLevelId("village_game"));
			}
			else if(CampaignSelectionManager.episodeOnFocus == GameUtils.EpisodeType.FOREST)
			{
				Application.LoadLevel(PortingHelper.GetLevelId("forrest_game"));
			}
			else if(CampaignSelectionManager.episodeOnFocus == GameUtils.EpisodeType.VOLCANO)
			{
				Application.LoadLevel(PortingHelper.GetLevelId("volcano_game"));
			}
		}
	}
	
	/// <summary>
	/// Advances one slide per call by moving the row to -GScreen.width times the new slide index.
	/// For example, with width 480, going from TUTORIAL_1 to TUTORIAL_2 moves it to x = -960.
	/// TUTORIAL_4 has no case, so calls there only play the sound.
	/// </summary>
	public void NextTutorial()
	{
		// Sound
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP);
		
		switch(tutorialScreen)
		{
			case TutorialScreen.CHOOSE_CONTROLS:
				// Endless players pick controls on this slide, so the non-matching tutorial_1
				// variant is hidden here rather than in Awake.
				if(GameManager.SteerMode == GameManager.Steer.TOUCH)
				{
					GameObject.Find("tutorial_1_paddle").SetActiveRecursively(false);
				}
				else if(GameManager.SteerMode == GameManager.Steer.PADDLE)
				{
					GameObject.Find("tutorial_1_touch").SetActiveRecursively(false);
				}
				MoveTutorialSlides(-GScreen.width);
				tutorialScreen = TutorialScreen.TUTORIAL_1;
				break;
			case TutorialScreen.TUTORIAL_1:
				MoveTutorialSlides(-GScreen.width * 2);
				tutorialScreen = TutorialScreen.TUTORIAL_2;
				break;
			case TutorialScreen.TUTORIAL_2:
				MoveTutorialSlides(-GScreen.width * 3);
				tutorialScreen = TutorialScreen.TUTORIAL_3;
				break;
			case TutorialScreen.TUTORIAL_3:
				MoveTutorialSlides(-GScreen.width * 4);
				tutorialScreen = TutorialScreen.TUTORIAL_4;
				// The last slide hides the next button, since nothing follows it.
				GameObject.Find("next_button").SetActiveRecursively(false);
				break;
		}
	}

	/// <summary>
	/// moveAmount is the absolute local x target of tutorial_slides, not an offset. The move takes
	/// one second.
	/// </summary>
	private void MoveTutorialSlides(float moveAmount)
	{
        iTween.MoveTo(tutorialSlides, iTween.Hash("time", 1, "x", moveAmount, "onComplete", "MoveCameraComplete", "islocal", true));
    }
	
	private void MoveCameraComplete()
	{

    }
	
	/// <summary>
	/// Returns to episode selection in endless mode and to campaign selection otherwise. Update
	/// also calls this for the Android back key.
	/// </summary>
	public void GoBack()
	{
		// Sound
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP);
		
		if(GameManager.GameType == GameManager.Type.TYPE_ENDLESS)
		{
			Application.LoadLevel(PortingHelper.GetLevelId("episode_selection"));
		}
		else
		{
			Application.LoadLevel(PortingHelper.GetLevelId("campaign_selection"));
		}
	}
	
	/// <summary>
	/// Runs only for a non-default locale. Each SetText call finds a child by name and applies a
	/// localized key with a scale chosen by HD and locale. For example, tutorial_2 body text is 0.4
	/// on HD, and on non-HD it is 0.3 for JP or KR and 0.35 otherwise.
	/// </summary>
	private void LocalizeObject()
	{
		if(!LocaleManager.NON_DEFAULT)
		{
			return;
		}
		
		bool isHD = PortingHelper.isHD();
		// Choose controls
		GameObject chooseControls = GameObject.Find("choose_controls");
		// Headers use 0.8 on HD and 0.6 otherwise throughout this method. Body text is smaller.
		LocaleManager.SetText(GameUtils.FindChild(chooseControls, "choose_controls_text"), "controls", true, isHD ? 0.8f : 0.6f);
		LocaleManager.SetText(GameUtils.FindChild(chooseControls, "touch_text"), "touch_mode", true, isHD ? 0.5f : 0.45f);
		LocaleManager.SetText(GameUtils.FindChild(chooseControls, "paddle_text"), "paddle_mode", true, isHD ? 0.5f : 0.45f);
		
		// Tutorial 1
		GameObject tut1Paddle = GameObject.Find("tutorial_1_paddle");
		LocaleManager.SetText(GameUtils.FindChild(tut1Paddle, "txt_1"), "tilt_phone", true, isHD ? 0.4f : 0.35f);
		LocaleManager.SetText(GameUtils.FindChild(tut1Paddle, "txt_2"), "avoid_spikes", true, isHD ? 0.4f : 0.35f);
		LocaleManager.SetText(GameUtils.FindChild(tut1Paddle, "header"), "how_to_play", true, isHD ? 0.8f : 0.6f);
		
		GameObject tut1Touch = GameObject.Find("tutorial_1_touch");
		// Japanese tap text gets 0.4 on HD instead of 0.5, and 0.35 on non-HD instead of 0.3.
		if(LocaleManager.JP)
		{
			LocaleManager.SetText(GameUtils.FindChild(tut1Touch, "txt_1"), "tap_to_jump", true, isHD ? 0.4f : 0.35f);
		}
		else
		{
			LocaleManager.SetText(GameUtils.FindChild(tut1Touch, "txt_1"), "tap_to_jump", true, isHD ? 0.5f : 0.3f);
		}
		LocaleManager.SetText(GameUtils.FindChild(tut1Touch, "txt_2"), "avoid_spikes", true, isHD ? 0.5f : 0.35f);
		LocaleManager.SetText(GameUtils.FindChild(tut1Touch, "header"), "how_to_play", true, isHD ? 0.8f : 0.6f);
		
		// Tutorial 2
		GameObject tut2 = GameObject.Find("tutorial_2");
		if(LocaleManager.JP || LocaleManager.KR)
		{
			LocaleManager.SetText(GameUtils.FindChild(tut2, "txt_1"), "tutorial_2_1", true, isHD ? 0.4f : 0.3f);
    		LocaleManager.SetText(GameUtils.FindChild(tut2, "txt_2"), "tutorial_2_2", true, isHD ? 0.4f : 0.3f);
    		LocaleManager.SetText(GameUtils.FindChild(tut2, "txt_3"), "tutorial_2_3", true, isHD ? 0.4f : 0.3f);
    		LocaleManager.SetText(GameUtils.FindChild(tut2, "txt_4"), "tutorial_2_4", true, isHD ? 0.4f : 0.3f);
    		LocaleManager.SetText(GameUtils.FindChild(tut2, "txt_5"), "tutorial_2_5", true, isHD ? 0.4f : 0.3f);
		}
		else
		{
			LocaleManager.SetText(GameUtils.FindChild(tut2, "txt_1"), "tutorial_2_1", true, isHD ? 0.4f : 0.35f);
    		LocaleManager.SetText(GameUtils.FindChild(tut2, "txt_2"), "tutorial_2_2", true, isHD ? 0.4f : 0.35f);
    		LocaleManager.SetText(GameUtils.FindChild(tut2, "txt_3"), "tutorial_2_3", true, isHD ? 0.4f : 0.35f);
    		LocaleManager.SetText(GameUtils.FindChild(tut2, "txt_4"), "tutorial_2_4", true, isHD ? 0.4f : 0.35f);
    		LocaleManager.SetText(GameUtils.FindChild(tut2, "txt_5"), "tutorial_2_5", true, isHD ? 0.4f : 0.35f);
		}
		LocaleManager.SetText(GameUtils.FindChild(tut2, "header"), "collect", true, isHD ? 0.8f : 0.6f);
		
		// Tutorial 3
		GameObject tut3 = GameObject.Find("tutorial_3");
		if(LocaleManager.JP || LocaleManager.KR)
		{
			LocaleManager.SetText(GameUtils.FindChild(tut3, "txt_1"), "tutorial_3_1", true, isHD ? 0.4f : 0.3f);
    		LocaleManager.SetText(GameUtils.FindChild(tut3, "txt_2"), "tutorial_3_2", true, isHD ? 0.4f : 0.3f);
    		LocaleManager.SetText(GameUtils.FindChild(tut3, "txt_3"), "tutorial_3_3", true, isHD ? 0.4f : 0.3f);
    		LocaleManager.SetText(GameUtils.FindChild(tut3, "txt_4"), "tutorial_3_4", true, isHD ? 0.4f : 0.3f);
		}
		else
		{
			LocaleManager.SetText(GameUtils.FindChild(tut3, "txt_1"), "tutorial_3_1", true, isHD ? 0.4f : 0.35f);
    		LocaleManager.SetText(GameUtils.FindChild(tut3, "txt_2"), "tutorial_3_2", true, isHD ? 0.4f : 0.35f);
    		LocaleManager.SetText(GameUtils.FindChild(tut3, "txt_3"), "tutorial_3_3", true, isHD ? 0.4f : 0.35f);
    		LocaleManager.SetText(GameUtils.FindChild(tut3, "txt_4"), "tutorial_3_4", true, isHD ? 0.4f : 0.35f);
		}
		LocaleManager.SetText(GameUtils.FindChild(tut3, "header"), "avoid_obstacles", true, isHD ? 0.8f : 0.6f);
		
		// Tutorial 4
		GameObject tut4 = GameObject.Find("tutorial_4");
		LocaleManager.SetText(GameUtils.FindChild(tut4, "txt_1"), "tutorial_4_1_1", true, isHD ? 0.4f : 0.3f);
		LocaleManager.SetText(GameUtils.FindChild(tut4, "txt_2"), "tutorial_4_1_2", true, isHD ? 0.4f : 0.3f);
		LocaleManager.SetText(GameUtils.FindChild(tut4, "txt_3"), "tutorial_4_1_3", true, isHD ? 0.4f : 0.3f);
		LocaleManager.SetText(GameUtils.FindChild(tut4, "header"), "lanterns", true, isHD ? 0.8f : 0.6f);
		
		// Lantern label
		if(LocaleManager.JP)
		{
			// The lantern label is swapped from label to label_txt. JP and KR get smaller scales
			// than other locales.
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find("tutorial_lantern"), "label", "label_txt", "tutorial", isHD ? 0.45f : 0.3f);
		}
		else if(LocaleManager.KR)
		{
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find("tutorial_lantern"), "label", "label_txt", "tutorial", isHD ? 0.5f : 0.4f);
		}
		else
		{
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find("tutorial_lantern"), "label", "label_txt", "tutorial", isHD ? 0.8f : 0.6f);
		}
		
		// Buttons
		if(LocaleManager.JP)
		{
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find("play_button"), "play_label", "play_label_txt", "play", 0.4f);
		}
		else
		{
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find("play_button"), "play_label", "play_label_txt", "play", isHD ? 0.7f : 0.6f);
		}
		
		if(LocaleManager.JP)
		{
			// JP uses 0.4 at any resolution. KR on HD uses 0.6, and KR on non-HD falls through to
			// the else branch, which also gives 0.6.
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find("next_button"), "next_label", "next_label_txt", "next", 0.4f);
		}
		else if(LocaleManager.KR && isHD)
		{
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find("next_button"), "next_label", "next_label_txt", "next", 0.6f);
		}
		else
		{
			LocaleManager.ReplaceLabelToTextForChild(GameObject.Find("next_button"), "next_label", "next_label_txt", "next", isHD ? 0.7f : 0.6f);
		}
	}
	
}
