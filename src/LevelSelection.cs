/*
 * Opens level buttons according to saved progress, turns a clicked button into a stored level
 * number, and starts gameplay through the scene loader. Start picks the progress key from the
 * mainPlayer pref. A click then runs levelLoad and confirmMsg, and sometimes ResetLevel or
 * continueLevel, before waitForPanelOff requests the scene. Horizontal touch swipes in Update call
 * the arrow handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.SceneManagement;


public class LevelSelection : MonoBehaviour {
    public GameObject btnContainer;
    private int LevelNumber;
	public Sprite [] ExtraTexture;
	public static int LevelCompleted;
	public float minSwipeDistY;
	public float minSwipeDistX;
	[SerializeField]
	private GameObject msg;
	private Vector2 startPos;
	private int player_Num;
	private bool levelLoaded;
	private int _currentSelectedLevel;
	private AsyncOperation async;

	void Start()
	{
		levelLoaded=false;
		LevelNumber = 0;
		player_Num = PlayerPrefs.GetInt ("mainPlayer");
		int colorCounter=0;
		// The loop starts at 1, so only the first button stays usable before progress is applied.
		for(int j=1;j<btnContainer.transform.childCount;j++){
			btnContainer.gameObject.transform.GetChild(j).GetComponent<Button>().interactable = false;
		}
		Debug.Log (player_Num + " player_Num");
		// mainPlayer 0 to 3 reads Player1Level to Player4Level; any other value reads
		// LevelCompleted. A button opens only while its index is below TotalLevel: with TotalLevel
		// 1 and a saved level 3, j runs 0 to 3 but only button 0 opens.
		if (player_Num == 0) {
			for (int j = 0; j <= PlayerPrefs.GetInt ("Player1Level"); j++) {
				if (PlayerPrefs.GetInt ("TotalLevel") > j) {
					btnContainer.gameObject.transform.GetChild (j).GetComponent<Button> ().interactable = true;
				}
			}
		} else if (player_Num == 1) {
			for (int j = 0; j <= PlayerPrefs.GetInt ("Player2Level"); j++) {
				if (PlayerPrefs.GetInt ("TotalLevel") > j) {
					btnContainer.gameObject.transform.GetChild (j).GetComponent<Button> ().interactable = true;
				}
			}
		} else if (player_Num == 2) {
			for (int j = 0; j <= PlayerPrefs.GetInt ("Player3Level"); j++) {
				if (PlayerPrefs.GetInt ("TotalLevel") > j) {
					btnContainer.gameObject.transform.GetChild (j).GetComponent<Button> ().interactable = true;
				}
			}
		} else if (player_Num == 3) {
			for (int j = 0; j <= PlayerPrefs.GetInt ("Player4Level"); j++) {
				if (PlayerPrefs.GetInt ("TotalLevel") > j) {
					btnContainer.gameObject.transform.GetChild (j).GetComponent<Button> ().interactable = true;
				}
			}
		} else {
			for (int j = 0; j <= PlayerPrefs.GetInt ("LevelCompleted"); j++) {
				if (PlayerPrefs.GetInt ("TotalLevel") > j) {
					btnContainer.gameObject.transform.GetChild (j).GetComponent<Button> ().interactable = true;
				}
			}
		}



		for (int j = 0;j< btnContainer.gameObject.transform.childCount;j++) {
			if(colorCounter == 4){
				colorCounter = 0;
			}else{
				colorCounter ++;
			}
			// Children from index 10 on are hidden, so at most ten level buttons show.
			if(j>=10){
				btnContainer.gameObject.transform.GetChild(j).gameObject.SetActive(false);
			}
		}
		if (PlayerPrefs.GetInt ("soundOnOff") == 0) {
			if(AudioListener.pause)
			{
				AudioListener.pause=false;
			}
		}
		
		levelBttn();
	}

    private void levelBttn(int level=0)
    {


    }

	void Update()
	{

		if ( Input.GetKeyDown(KeyCode.Escape) )
		{
		}

		if (Input.touchCount > 0) {
			Touch touch = Input.touches[0];
			
			switch (touch.phase)
			{
			case TouchPhase.Began:
				
				startPos = touch.position;
				break;
				
			case TouchPhase.Ended:
				
				// Only the x difference counts: a drag from x 100 to x 40 is 60 long and, if that
				// exceeds minSwipeDistX, calls left_bttn.
				float swipeDist = (new Vector3(touch.position.x, 0,0) - new Vector3(startPos.x, 0, 0)).magnitude;
				if (swipeDist > minSwipeDistX)
				{
					float swipeDirection = Mathf.Sign(touch.position.x - startPos.x);
					if(swipeDirection > 0){
					right_bttn();
					}
					else if(swipeDirection < 0){
					left_bttn();
					}
				}
				
				break;
			}
		}
	}

	public void levelLoad(BaseEventData eventData)
	{
        if (eventData.selectedObject == null)
        {
            return;
        }
        string name = eventData.selectedObject.name;
		
		
		// The level is the text before the first underscore, e.g. an object named 3_Level gives 3;
		// a name that does not start with digits makes int.Parse throw.
		string [] words = name.Split('_');
		int val= int.Parse(words[0]);

        _currentSelectedLevel= val;
		PlayerPrefs.SetInt("CurrentLevel",_currentSelectedLevel);
        confirmMsg();
	}
	
	private void confirmMsg()
	{
		
		// The key is per player and level, e.g. 0Level3. A 0 there, including a missing key, sets
		// health to 100 and loads at once; any other value shows msg so the player picks
		// ResetLevel or continueLevel.
		if (PlayerPrefs.GetInt (player_Num + "Level" + _currentSelectedLevel) == 0) {
			PlayerPrefs.SetFloat ("Player"+ player_Num + "Health",100);
			StartCoroutine (waitForPanelOff());
		} else {
			msg.SetActive (true);
		}
	}

	public void ResetLevel(){
		// Clears the level's saved value and resets health before loading; continueLevel keeps
		// both.
		PlayerPrefs.SetInt (player_Num+ "Level" + _currentSelectedLevel, 0);
		PlayerPrefs.SetFloat ("Player"+ player_Num + "Health",100);
		StartCoroutine (waitForPanelOff());
	
	}

	public void continueLevel(){
		StartCoroutine (waitForPanelOff());
		
	}
	
	private IEnumerator waitForPanelOff ()
	{
		levelLoaded = true;

        bl_SceneLoader loader = FindObjectOfType(typeof(bl_SceneLoader)) as bl_SceneLoader;
        // The scene name is fixed, so the chosen level reaches it only through the CurrentLevel
        // pref written in levelLoad.
        loader.LoadLevel("Level1");

        yield return new WaitForSeconds(1);
	}

	private void changeStat(){


	}

	public void left_bttn()
    {
        if (LevelNumber > 0)
        {
            Debug.Log("left_bttn");
        }
    }
    public void right_bttn()
    {
        
		if (LevelNumber < 10) {
            Debug.Log("right_bttn");
		}
    }
    public void LevelSelection_Back()
    {
        Debug.Log("Load Velect Selection Screen");
    }
    public void ResetGame()
    {
        // Rerunning Start reapplies the unlock rules after prefs change, e.g. from
        // CarSelection.Drive_bttn.
        Start();
    }

    public void LoadMainMenu()
    {
        bl_SceneLoader load = FindObjectOfType(typeof(bl_SceneLoader)) as bl_SceneLoader;
        load.LoadLevel("MainMenu");
    }
}
