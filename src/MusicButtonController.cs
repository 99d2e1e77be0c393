using UnityEngine;

/// <summary>
/// Subscribes to ButtonDown, but the handler has no body, so presses have no effect.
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
    }
}
