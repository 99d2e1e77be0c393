using UnityEngine;

/// <summary>
/// Subscribes to ButtonDown; a press toggles the music through the main menu.
/// </summary>
public class MusicButtonController : MonoBehaviour {

    private tk2dButton button;

    // Use this for initialization
    void Start()
    {
        button = GetComponent<tk2dButton>();

        button.ButtonDownEvent += this.ButtonDown;
    }

    void Update()
    {
    }

    public void ButtonDown(tk2dButton button)
    {
        MainMenuManager menuManager = GameObject.Find("main_camera").GetComponent<MainMenuManager>();
        if (PersistentManager.MUSIC_ENABLED) menuManager.SetMusicOff();
        else menuManager.SetMusicOn();
    }
}
