/*
 * In-level HUD and flow controller. Start gets the AD component and then waits two seconds before
 * delayStart, which wires up GamePlay, LevelData, ButtonHandler and the player's
 * vThirdPersonController, reads level and position progress from PlayerPrefs, and starts a
 * once-per-second health check. SetActiveItem switches the panels in gameUI, where index 0 is
 * hidden through its CanvasGroup instead of being deactivated. EnemyDown counts fighters beaten at
 * the current fighting position. Clearing a position saves score, health and progress and moves on
 * to the next collider, and clearing the last position completes the level.
 */
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;
public class UI_Manager : MonoBehaviour {

    

    public GameObject[] gameUI;
    public Text scoreTxt;
    public Text EnemyTxt;
    public Text HealthTxt;
    [SerializeField]
    AudioSource LevelSound;
    [SerializeField]
    AudioClip[] levelSoundClip;
    int[] tempObj;
    int totalScore;
    int LevelScore;
    int totalFightingPos;
    int fighterAtFP;

    int currentFPos;
    int currentFAlive;
    float TotalTime;
    timer _timer;
    GamePlay _gamePlay;
    LevelData _levelData;
    ButtonHandler _buttonHandler;
    int totalEnmey;
   

    [HideInInspector]
    public vThirdPersonController cc;

    AD Ad;

    public TimeType typeType;
    public enum TimeType
    {
      
        timeIncrease,
        timeDecrease
    };

    // Use this for initialization
    void Start () {

        Ad = (AD)GetComponent(typeof(AD));

        // Any method that uses _gamePlay, cc, _buttonHandler or the fight counts needs delayStart
        // to have run first.
        Invoke("delayStart",2);
	}

    void delayStart()
    {


        _gamePlay = GetComponent<GamePlay>();
        _levelData = GetComponent<LevelData>();

        _gamePlay.currentLevel = PlayerPrefs.GetInt("CurrentLevel");
        // The progress key is the player number followed by "Level" and the level number; it holds
        // the index of the fighting position reached.
        _gamePlay.currentPostion = PlayerPrefs.GetInt(_gamePlay.currentPlayerN+"Level"+_gamePlay.currentLevel);
        // Each level's _EnemyPosition is a 2D array, the row GamePlay picked through _levelSuffle:
        // dimension 0 is fighting positions and dimension 1 is fighters per position.
        totalFightingPos = _levelData._EnemyPosition[_gamePlay.suffleLevel].GetLength(0);
        fighterAtFP = _levelData._EnemyPosition[_gamePlay.suffleLevel].GetLength(1);
        UpdateScore();
        cc = _gamePlay.MainPlayer.GetComponent<vThirdPersonController>();
        _buttonHandler= GetComponent<ButtonHandler>();
        InvokeRepeating("checkHealth", 2,1);

       
        Ad.RequestInterstitial();
        setMainPlayerHealth();
    }
    public void SetActiveItem(int[] obj)
    {
        // First pass hides every panel, skipping null entries.
        for (int i = 0; i<gameUI.Length; i++)
        {

            if (gameUI[i])
            {
                if (i != 0)
                {
                    gameUI[i].SetActive(false);
                }
                else
                {
                    gameUI[i].GetComponent<CanvasGroup>().alpha = 0;
                    gameUI[i].GetComponent<CanvasGroup>().interactable = false;
                    gameUI[i].GetComponent<CanvasGroup>().blocksRaycasts = false;
                }
                
            }
        }

        // Second pass shows only the requested indices. Example: passing {0, 3} makes panel 0
        // visible and clickable again and activates panel 3, while all other panels stay hidden.
        for(int i=0; i<obj.Length; i++)
        {

            if (obj[i]==0)
            {
                gameUI[obj[i]].GetComponent<CanvasGroup>().alpha = 1;
                gameUI[obj[i]].GetComponent<CanvasGroup>().interactable = true;
                gameUI[obj[i]].GetComponent<CanvasGroup>().blocksRaycasts = true;
            }
            else
            {
                gameUI[obj[i]].SetActive(true);
            }
        }

    }

    public void LevelFailed()
    {
        

        // Panel 2 serves as both the failure and the completion screen; LevelState receives 2 here
        // and 1 in LevelComplete.
        gameUI[2].GetComponent<LevelState>().updateLevelState(2);

        tempObj = new int[] { 2 };
        SetActiveItem(tempObj);
        // Shows the points gained in this session rather than the saved "SCORE" total.
        var go= GameObject.Find("score_txt").GetComponent<Text>();
        go.text = totalScore.ToString();
        Ad.ShowInterstitial();
    }

    public void LevelComplete()
    {
        gameUI[2].GetComponent<LevelState>().updateLevelState(1);
        tempObj = new int[] { 2 };
        SetActiveItem(tempObj);
       
        var go = GameObject.Find("score_txt").GetComponent<Text>();
        go.text = totalScore.ToString();
        Ad.ShowInterstitial();
        ResetCurrentLevel();
    }

    public void GetPoints()
    {
        // The integer Range excludes its upper bound, so each call adds 20 to 49 points.
        int t = Random.Range(20, 50);
        totalScore = totalScore + t;
        LevelScore += t;
        UpdateScore();
    }

    /// <summary>
    /// Unsaved level points are added to the saved total for display only.
    /// </summary>
    public void UpdateScore()
    {
        scoreTxt.text = "SCORE " + (LevelScore + PlayerPrefs.GetInt("SCORE"));
    }

    void SaveScore()
    {
        // Folds the level points into the saved total and zeroes them, so a later save cannot
        // count them twice.
        int tempScore= LevelScore + PlayerPrefs.GetInt("SCORE");
        PlayerPrefs.SetInt("SCORE", tempScore);
        LevelScore = 0;
    }

    public void EnemyTextUpdate(int remainingEnemy)
    {
        EnemyTxt.text = "ENEMy " + remainingEnemy;
    }

    public void Timeup()
    {
        tempObj = new int[] { 6 };
        SetActiveItem(tempObj);
    }

    public void updateEnemyLength(int i)
    {
        EnemyTxt.text = i.ToString();
    }

    void checkHealth()
    {
        HealthTxt.text = cc.currentHealth.ToString();
        // Cancelling after the first failure makes LevelFailed run only once.
        if (cc.currentHealth <= 0)
        {
            LevelFailed();
            CancelInvoke("checkHealth");
        }
    }

    public void EnemyDown()
    {
        _gamePlay.currentLevel = PlayerPrefs.GetInt("CurrentLevel");
        _gamePlay.currentPostion = PlayerPrefs.GetInt(_gamePlay.currentPlayerN + "Level" + _gamePlay.currentLevel);

        _gamePlay.EnemyN = _gamePlay.EnemyN - 1;
        updateEnemyLength(_gamePlay.EnemyN);
        Debug.Log("Player");



        // Example: with 3 positions of 2 fighters each, a defeat at position 2 while currentFAlive
        // is 1 completes the level.
        if (_gamePlay.currentPostion >= totalFightingPos - 1 && currentFAlive + 1 == fighterAtFP)
        {
            PlayerPrefs.SetInt("Player" + _gamePlay.currentPlayerN + "Level",0);
            LevelComplete();
            // The next player's stored level is raised to the current one only if it currently
            // holds the level just before; any other stored value is left unchanged.
            if ((_gamePlay.currentLevel-1) == PlayerPrefs.GetInt("Player" + (_gamePlay.currentPlayerN + 1) + "Level"))
            {
                PlayerPrefs.SetInt("Player" + (_gamePlay.currentPlayerN + 1) + "Level", _gamePlay.currentLevel);


            }
            SaveScore();

        }
        else
        {
            // Defeats are counted only while the player still has health.
            if (currentFAlive < fighterAtFP && cc.currentHealth>0)
            {
                currentFAlive += 1;
            }
            // Position cleared: score and current health are saved and the counter restarts for
            // the next position.
            if (currentFAlive == fighterAtFP)
            {
                SaveScore();
                currentFAlive = 0;
                float temHealth = cc.currentHealth;
                PlayerPrefs.SetFloat("Player" + _gamePlay.currentPlayerN + "Health", temHealth);

                // Stored progress advances only when this position is the furthest one reached and
                // is not the last.
                if (_gamePlay.currentPostion == PlayerPrefs.GetInt(_gamePlay.currentPlayerN+"Level"+_gamePlay.currentLevel) && _gamePlay.currentPostion < totalFightingPos-1)
                {

                    PlayerPrefs.SetInt(_gamePlay.currentPlayerN+"Level"+_gamePlay.currentLevel, _gamePlay.currentPostion + 1);


                }
                Debug.Log(PlayerPrefs.GetInt(_gamePlay.currentPlayerN+"Level"+_gamePlay.currentLevel));
                // The ring's grandparent is hidden after 0.5 s, and the enemy-down message follows
                // after 4 s.
                _gamePlay.MainPlayer.GetComponent<PlayerC>().Invoke("DisableCurrentCollider",0.5f);
                _gamePlay.LoadCollider();

                Debug.Log("DisableCurrentCollider");
                Invoke("ShowEnemyDownMsg",4);
            }
        }
    }

    void ShowEnemyDownMsg()
    {
        // Setting the time scale to 0 freezes scaled time, including delayed invokes, until
        // something else restores it.
        Time.timeScale = 0;
        tempObj = new int[] { 3 };
        SetActiveItem(tempObj);
        _buttonHandler.EnmeyAiDisableNavMesh();
        ChangeSound();
        Ad.ShowInterstitial();
    }

    public void ShowFightStartMsg()
    {
        Time.timeScale = 0;
        tempObj = new int[] { 4 };
        SetActiveItem(tempObj);
        _buttonHandler.EnmeyAiDisableNavMesh();
        ChangeSound();
        Ad.RequestInterstitial();
    }
    public void setMainPlayerHealth()
    {
        cc.currentHealth = PlayerPrefs.GetFloat("Player" + _gamePlay.currentPlayerN + "Health");
    }

    void ResetCurrentLevel()
    {
        // Saved health goes back to 100 and the position to 0, so a replay of this level starts
        // from the beginning.
        PlayerPrefs.SetFloat("Player" + _gamePlay.currentPlayerN + "Health",100);
        PlayerPrefs.SetInt(_gamePlay.currentPlayerN+ "Level" + _gamePlay.currentLevel, 0);
    }

    void ChangeSound()
    {
        // Switches between the two clips; a clip other than the first is replaced by the first.
        if(LevelSound.clip==levelSoundClip[0])
        {
            LevelSound.clip = levelSoundClip[1];
            LevelSound.Play();

        }
        else
        {
            LevelSound.clip = levelSoundClip[0];
            LevelSound.Play();

        }
    }
}
