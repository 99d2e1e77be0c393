/*
 * Shows one level button in the campaign grid. CampaignSelectionManager.BuildLevelGrids
 * instantiates it and sets LevelNum, Locked and StarsNum at once, before Start runs, so Start can
 * read them to write the number and tint the sprites; a tap on an unlocked item passes its number
 * to the manager's LoadLevel.
 */
using UnityEngine;

public class LevelItemController : MonoBehaviour {	
	
	private int _levelNum;
	private bool _locked;
	private int _starsNum;
	
	private tk2dTextMesh levelNumText;
	
	private CampaignSelectionManager campaignSelectionManager;
	
	public int LevelNum {
		get { return _levelNum; }
		set { _levelNum = value; }
	}
	
	public bool Locked {
		get { return _locked; }
		set { _locked = value; }
	}
	
	public int StarsNum {
		get { return _starsNum; }
		set { _starsNum = value; }
	}
	
	private static Color lockedColor = new Color(
			44f/255f, 19f/255f, 19f/255f, 100f/255f);
	private static Color lockedStarColor = new Color(
			44f/255f, 19f/255f, 19f/255f, 70f/255f);
	private static Color lockedLevelNumColor = new Color(
			1f, 1f, 1f, 160f/255f);
	// Use this for initialization
	void Awake () {
		// Needs a CampaignSelectionManager on the object named main_camera; Awake runs inside
		// Instantiate, so that object must already exist.
		campaignSelectionManager = GameObject.Find("main_camera").GetComponent<CampaignSelectionManager>();
		
		// Sets the child button's target to this item, the object that carries LoadLevel.
		GetComponentInChildren<tk2dButton>().targetObject = gameObject;
	}
	
	// Use this for initialization
	void Start () {
		levelNumText = GetComponentInChildren<tk2dTextMesh>();
		
		levelNumText.text = "" + LevelNum;
		levelNumText.Commit();
		
		GameObject levelStars = GameUtils.FindChild(gameObject, "stars");
		tk2dSprite star1 = GameUtils.FindChild(levelStars, "star1").GetComponent<tk2dSprite>();
		tk2dSprite star2 = GameUtils.FindChild(levelStars, "star2").GetComponent<tk2dSprite>();
		tk2dSprite star3 = GameUtils.FindChild(levelStars, "star3").GetComponent<tk2dSprite>();
		
		// A locked item dims its image, fades its number, commits the text again and dims all
		// three stars whatever StarsNum holds.
		if (Locked) {			
			GameObject levelImage = GameUtils.FindChild(gameObject, "level_image");
			tk2dSprite levelSprite = levelImage.GetComponent<tk2dSprite>();
			levelSprite.color = lockedColor;
			levelNumText.color = lockedLevelNumColor;
			
			levelNumText.Commit();
			
			star1.color = lockedStarColor;
			star2.color = lockedStarColor;
			star3.color = lockedStarColor;
		} else {
			// Stars dim from the top: 1 dims star2 and star3, 2 dims star3, and 3 or more leaves
			// all three at their own color.
			if (StarsNum == 0) {
				star1.color = lockedStarColor;
				star2.color = lockedStarColor;
				star3.color = lockedStarColor;				
			} else if (StarsNum == 1) {
				star2.color = lockedStarColor;
				star3.color = lockedStarColor;				
			} else if(StarsNum == 2) {				
				star3.color = lockedStarColor;				
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void LoadLevel () {
		// Taps on locked items do nothing.
		if(!Locked) {
			campaignSelectionManager.LoadLevel(LevelNum);
		}
	}	
}
