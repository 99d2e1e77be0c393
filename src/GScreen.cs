using UnityEngine;

/// <summary>
/// The game's screen size in screen units, set once by SplashManager from the camera.
/// </summary>
public class GScreen {

	public static float width;

	public static float height;
}
