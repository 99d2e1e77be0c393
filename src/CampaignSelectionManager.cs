using UnityEngine;

public class CampaignSelectionManager : MonoBehaviour {

	//Static field survives betwwen levels
	public static GameUtils.EpisodeType episodeOnFocus;
	
	//BUILT IN Camera
	private Camera camera;
	
	//Prefabs
	public GameObject levelItemPrefab;	
	
	private GameObject villageGrey;
	private GameObject villageLabel;
	
	private GameObject forestGrey;
	private GameObject forestLabel;
	
	private GameObject volcanoGrey;
	private GameObject volcanoLabel;
	
	private GameObject episodeText;
	
	private GameObject episodes;
	
	private GameObject village;
	private GameObject forest;
	private GameObject volcano;
	
	private GameObject arrowLeft;
	private GameObject arrowRight;

	
	private bool escapePressed;
	
	// Use this for initialization
	void Awake () {
		
		camera = GameObject.Find("main_camera").GetComponent<Camera>();
				
		GameObject campaignHeader = GameUtils.FindChild(gameObject, "campaign_header");
			
		villageGrey = GameUtils.FindChild(campaignHeader, "village_grey");
		forestGrey = GameUtils.FindChild(campaignHeader, "forest_grey");
		volcanoGrey = GameUtils.FindChild(campaignHeader, "volcano_grey");
		
		villageLabel = GameUtils.FindChild(campaignHeader, "village_label");
		forestLabel = GameUtils.FindChild(campaignHeader, "forest_label");
		volcanoLabel = GameUtils.FindChild(campaignHeader, "volcano_label");
				
		episodes = GameUtils.FindChild(gameObject, "episodes");
		
		village = GameUtils.FindChild(episodes, "village");
		forest = GameUtils.FindChild(episodes, "forest");
		volcano = GameUtils.FindChild(episodes, "volcano");
		
		arrowLeft = GameUtils.FindChild(gameObject, "arrow_left");
		arrowRight = GameUtils.FindChild(gameObject, "arrow_right");
		
		PortingHelper.RescaleBackground(GameObject.Find("background").transform);
		
		if(LocaleManager.NON_DEFAULT){
			//Use the semi-localized buttons for the header, default takes too much place on other languages
			episodeText = GameUtils.FindChild(campaignHeader, "episode_txt");						
			
			villageLabel.active = false;
			forestLabel.active = false;
			volcanoLabel.active = false;
									
		}
			
		BuildLevelGrids((GScreen.width/2), GameUtils.EpisodeType.VILLAGE);
		BuildLevelGrids((GScreen.width + GScreen.width/2), GameUtils.EpisodeType.FOREST);
		BuildLevelGrids((2 * GScreen.width + GScreen.width/2), GameUtils.EpisodeType.VOLCANO);		
					
		MoveEpisodesNow();
		SetHeader(CampaignSelectionManager.episodeOnFocus);
		SetActiveArrow();
	}
	
	void Start() {
		
	}
	
	void HideArrows() {
		arrowLeft.SetActive(false);
		arrowRight.SetActive(false);
	}
	
	void SetActiveArrow() {
		HideArrows();
		if(episodeOnFocus == GameUtils.EpisodeType.VILLAGE) {
			arrowLeft.SetActive(false);
			arrowRight.SetActive(true);
		} else if (episodeOnFocus == GameUtils.EpisodeType.FOREST) {
			arrowLeft.SetActive(true);
			arrowRight.SetActive(true);
		} else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO) {
			arrowLeft.SetActive(true);
			arrowRight.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		#if UNITY_ANDROID
		if( Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) && !escapePressed){			
			escapePressed = true;
			Application.LoadLevel(PortingHelper.GetLevelId("mode_selection"));
		}		
		#endif
	}
	
		
	private void SetHeader(GameUtils.EpisodeType episodeType) {
		if (episodeType == GameUtils.EpisodeType.VILLAGE) {
			villageGrey.active = false;
			forestGrey.active = true;
			volcanoGrey.active = true;
			
			if(LocaleManager.NON_DEFAULT){
				LocaleManager.SetText(episodeText, "village",true);				
			}else{
				villageLabel.active = true;
				forestLabel.active = false;
				volcanoLabel.active = false;
			}
			
		} else if (episodeType == GameUtils.EpisodeType.FOREST) {
			villageGrey.active = true;
			forestGrey.active = false;
			volcanoGrey.active = true;

			if(LocaleManager.NON_DEFAULT){
				LocaleManager.SetText(episodeText, "forest",true);				
			}else{
				villageLabel.active = false;
				forestLabel.active = true;
				volcanoLabel.active = false;
			}
		} else if (episodeType == GameUtils.EpisodeType.VOLCANO) {
			villageGrey.active = true;
			forestGrey.active = true;
			volcanoGrey.active = false;

			if(LocaleManager.NON_DEFAULT){
				LocaleManager.SetText(episodeText, "volcano",true);				
			}else{
				villageLabel.active = false;
				forestLabel.active = false;
				volcanoLabel.active = true;
			}
		}			
	}
	
	//center point is the center point for center of every for
	//other three will be calculated according from this point
	private void BuildLevelGrids(float centerPoint, GameUtils.EpisodeType episodeType) {
		
		int numberOfUnlockedLevels = PersistentManager.GetEpisodeLevelLocks(episodeType);
		float startPoint = GScreen.height*2/3;
 		
		//HARDCODED
		float distY;
		float distX;
		
		if(PortingHelper.isHD()){
			distY = 150;
			distX = 120;
		}else{
			distY = 100;
			distX = 85;
		}		

		int levelNum = 0;
		for (int i = 0; i < 5; i++) {
			float posY = startPoint - i * distY;
			
			for (int j = 0; j < 4; j++) {
				
				float posX = 0f;
				if(j==0){
					posX = centerPoint - distX /2 - distX;
				}else if(j==1){
					posX = centerPoint - distX /2;
				}else if(j==2){
					posX = centerPoint + distX /2;
				}else if(j==3){
					posX = centerPoint + distX /2 + distX;
				}
				
				Vector3 position = new Vector3(posX, posY, 100);
				
				levelNum++;
				GameObject levelItem = Instantiate(levelItemPrefab, position, Quaternion.identity) as GameObject;
				if (episodeType == GameUtils.EpisodeType.VILLAGE) {
					levelItem.transform.parent = village.transform;
				} else if (episodeType == GameUtils.EpisodeType.FOREST) {
					levelItem.transform.parent = forest.transform;
				} else if (episodeType == GameUtils.EpisodeType.VOLCANO) {
					levelItem.transform.parent = volcano.transform;
				}
				
				LevelItemController levelItemController = levelItem.GetComponent<LevelItemController>();
				levelItemController.LevelNum = levelNum;
				if (levelNum <= numberOfUnlockedLevels) {
					levelItemController.Locked = false;
					LevelResults levelResults = PersistentManager.GetLevelResults(episodeType, levelNum);
					if (levelResults != null) {
						levelItemController.StarsNum = levelResults.Stars;
					} else {
						levelItemController.StarsNum = 0;
					}
				} else {
					levelItemController.Locked = true;
				}
			}
		}		
	}
		
	public void NextEpisode() {	
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);		
		if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE) {
			episodeOnFocus = GameUtils.EpisodeType.FOREST;
			MoveEpisodes(-GScreen.width);
		} else if (episodeOnFocus == GameUtils.EpisodeType.FOREST) {
			episodeOnFocus = GameUtils.EpisodeType.VOLCANO;
			MoveEpisodes(-GScreen.width*2);
		} else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO) {
			//never happens
		}
		SetHeader(episodeOnFocus);
	}
	
	public void BackEpisode() {
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO) {
			episodeOnFocus = GameUtils.EpisodeType.FOREST;
			MoveEpisodes(-GScreen.width);
		} else if (episodeOnFocus == GameUtils.EpisodeType.FOREST) {
			episodeOnFocus = GameUtils.EpisodeType.VILLAGE;
			MoveEpisodes(0);
		} else if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE) {
			//never happens
			Debug.Log("NEVER HAPPENS !!!");
		}
		SetHeader(episodeOnFocus);
	}
	
	public void LoadLevel(int levelNum) {
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		Debug.Log("LoadLevel num -> " + levelNum + " | Episode -> " + episodeOnFocus);
		Level level = LevelDictionary.GetLevel(levelNum, episodeOnFocus);
		level.Episode = episodeOnFocus;
		GameManager.Level = level;

		// Set values from item count if CollectType.AllItems
		if (level.CollectType == LevelDef.Collect.ALL_ITEMS) {
			int itemCount = GameUtils.GetAllItemsCount(level.AllItemsType);
			if (itemCount != -1) {	// Check for errors. If -1, then defaulted
				level.ValuesToCollect = itemCount;
			}
		}
		
		if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE) {
			Application.LoadLevel(PortingHelper.GetLevelId("tutorial"));
		} else if (episodeOnFocus == GameUtils.EpisodeType.FOREST) {
			Application.LoadLevel(PortingHelper.GetLevelId("forrest_game"));
		} else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO) {
			Application.LoadLevel(PortingHelper.GetLevelId("volcano_game"));
		}
	}
	
	public void GoBack() {
		MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1.0f);
		Application.LoadLevel(PortingHelper.GetLevelId("mode_selection"));
	}
	
	private void MoveEpisodes(float moveAmount)
	{			
		HideArrows();
		iTween.MoveTo(episodes, iTween.Hash("time", 0.6f, "x", moveAmount, "onComplete","MoveCompleted",
			 											"oncompletetarget", this.gameObject, "islocal", true));
	}	
	
	private void MoveCompleted() {
		SetActiveArrow();
	}
	
	private void MoveEpisodesNow () {
		if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE) {
			episodes.transform.localPosition = new Vector3(0, 0, 100);
		} else if (episodeOnFocus == GameUtils.EpisodeType.FOREST) {
			episodes.transform.localPosition = new Vector3(-GScreen.width, 0, 100);
		} else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO) {
			episodes.transform.localPosition = new Vector3(-GScreen.width*2, 0, 100);
		}		
	}
}
