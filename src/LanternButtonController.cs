using UnityEngine;

/// <summary>
/// Lantern that also works as a main-menu button; its button type is taken from the sprite's object
/// name.
/// </summary>
public class LanternButtonController : LanternLabelController
{
    private tk2dButton button;

    private tk2dSprite shine;

    private MainMenuManager menuManager;

    private MainMenuManager.ButtonType type;

    // Use this for initialization
    void Start()
    {
        menuManager = GameObject.Find("main_camera").GetComponent<MainMenuManager>();

		// determine the type of button this belongs to based on gameobject name
        if (lanternSprite.name.StartsWith("play_button"))
        {
            type = MainMenuManager.ButtonType.PLAY;
        }
        else if (lanternSprite.name.StartsWith("option_button"))
        {
            type = MainMenuManager.ButtonType.OPTIONS;
        }
        else if(lanternSprite.name.StartsWith("about_button"))
        {
            type = MainMenuManager.ButtonType.ABOUT;
        }

		
		button = GetComponent<tk2dButton>();
		
		// get shine for animation
        shine = GameUtils.FindChild(gameObject, "shine").GetComponent<tk2dSprite>();

		// setup button down/up handler
		button.ButtonDownEvent += this.ButtonDown;
	    button.ButtonUpEvent += this.ButtonUp;
		
		// when the game started for anytime, we want to bring it the lantern/button up and down
		MoveLantern();
	}
		
	private void MoveLantern()
	{
        // give more up and down to make it look more random
        float ran = Random.Range(0, 10);
        float dir = ran > 5 ? 1 : -1;
        // The drift is one fifteenth of the sprite height, smaller than the base class's one
        // tenth. For example, a height of 150 gives a drift of 10 units.
        float moveTo = transform.localPosition.y + (dir * height / 15f);
        float dur = Random.Range(3, 6);

        iTween.MoveTo(gameObject, iTween.Hash("y", moveTo, "time", dur, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true));
    }

    public void ButtonDown(tk2dButton button)
	{
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);

        // don't let clicked during transition
        if (menuManager.GetPressed().isPressed) return;

        menuManager.SetPressed(type);
    }
	
	public void ButtonUp(tk2dButton button)
	{
	        BounceLanternCompleted();
    }
	
	private void BounceLanternCompleted()
	{
        // Only the lantern that registered the press acts, so releasing a different lantern does
        // nothing.
        if (menuManager.GetPressed().buttonType == type)
        {
            if (type == MainMenuManager.ButtonType.ABOUT)
            {
                menuManager.GoToAbout();
                MoveLantern();
            }
            else if(type == MainMenuManager.ButtonType.OPTIONS)
            {
                menuManager.GoToOptions();
                MoveLantern();
            }
            else if (type == MainMenuManager.ButtonType.PLAY)
            {
                menuManager.Play();
            }
        }

		// Uses the legacy active flag and hides only the shine object itself.
		shine.gameObject.active = false;
	}
}
