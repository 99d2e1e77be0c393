/*
 * Turns input into raycasts from the main camera. Update reads Fire1 through MouseControl, and
 * Touched casts the ray: a press on a ninja may tap it and then has GameManager update gravity and
 * force, while input that hits nothing goes to the registered listeners, of which Start adds only
 * the ItemSpawnManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchController : MonoBehaviour {
	public struct TouchObject {			
		public Vector3 position;				
		public TouchPhase phase;		
		public Touch touch;
	}
	
	private Camera mainCamera;
	private GameManager gameManager;
	private ItemSpawnManager spawnManager;
	
	private LinkedList<ITouchListener> touchListeners;
	
	// Use this for initialization
	void Start () {
		mainCamera = GameObject.Find("main_camera").GetComponent<Camera>();
		// GameManager and ItemSpawnManager must sit on this same object; Touched and the listener
		// loop fail if either is missing.
		gameManager = GetComponent<GameManager>();
		spawnManager = GetComponent<ItemSpawnManager>();
		
		touchListeners = new LinkedList<ITouchListener>();
		touchListeners.AddLast(spawnManager);
	}
	
	// Update is called once per frame
	void Update () {
		MouseControl();
	}
	
	void TouchControl() {		
		int fingerCount = 0;
		foreach (Touch iPhoneTouch in Input.touches) {
			fingerCount++;			
			if (iPhoneTouch.phase == TouchPhase.Began){
				TouchObject touch = new TouchObject();						
				touch.touch = iPhoneTouch;
				touch.position = Input.mousePosition;
				touch.phase = iPhoneTouch.phase;				
				Touched(touch);				
			}
		}
		
		//DEVICE BUTTON LISTENER
		
		if( Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			// The Android back key pauses the game.
			gameManager.PauseGame();
		}
	}
	
	void MouseControl() {
		// A Fire1 press and release become Began and Ended records; their touch field stays at its
		// default.
		if (Input.GetButtonDown("Fire1")) {												
			TouchObject touch = new TouchObject();				
			touch.position = Input.mousePosition;
			touch.phase = TouchPhase.Began;				
			Touched(touch);
		}				
		
		if (Input.GetButtonUp("Fire1")) {												
			TouchObject touch = new TouchObject();				
			touch.position = Input.mousePosition;
			touch.phase = TouchPhase.Ended;				
			Touched(touch);			
		}
	}	
		
	private void Touched(TouchObject touch) {		
		RaycastHit hit = new RaycastHit();
		Ray ray = mainCamera.ScreenPointToRay(touch.position);
		// Only the first collider hit counts; a hit on a non-ninja object, or a release over a
		// ninja, is dropped and reaches no listener.
		if (Physics.Raycast(ray, out hit)){		
			GameObject hitObject = hit.transform.gameObject;	
			if(hitObject.tag == GameContstants.NINJA_TAG_NAME && touch.phase == TouchPhase.Began) {
				NinjaManager ninjaManager = hitObject.GetComponent<NinjaManager>();
				
				// In TOUCH mode any tap steers; in other modes a tap counts only while
				// noMaterial is set. Gravity and force are updated after every press on the ninja
				// either way.
				if (GameManager.SteerMode == GameManager.Steer.TOUCH)
				{
					ninjaManager.Tapped(touch.position);
				} else if (ninjaManager.noMaterial){
					ninjaManager.Tapped(touch.position);
				}
				
				gameManager.UpdateGravityAndForce();			
			}
		} else {
			// Listeners run in the order added, for both Began and Ended.
			foreach (ITouchListener touchListener in touchListeners) {
				touchListener.Touched(touch);
			}
		}
	}
}
