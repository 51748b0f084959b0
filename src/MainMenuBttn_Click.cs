/*
 * Moves between menu screens by setting an Animator integer named throw on each panel, and handles
 * the sound, reset and quit buttons. Each transition starts two panelSwap coroutines: the leaving
 * panel gets 2 and the arriving panel gets 1 after a delay. The UINumber pref records which screen
 * Escape steps back from, and _nextPanelTime spaces out Escape presses. Start writes first-run
 * defaults that CarSelection relies on, then calls LoadUI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainMenuBttn_Click : MonoBehaviour {
    public const float DefaultVolumeLevel = 0.5f;
    public static int TotalScore;
    public Sprite[] soundBttnTexture;
    public Image soudnBttn;
	public CarSelection carSelection;
	public LevelSelection levelselection;
	public AudioSource bgSound;
    public GameObject[] mainMenu;
    public GameObject[] _levelSelection;
    public GameObject[] _warningScreen;
    public GameObject[] _loadingScreen;
    public GameObject[] _vehicleSlection;
    public GameObject[] _garage;
    public GameObject[] _setting;

    public Flying_Camera flyingCamera;

    /// <summary>
    /// Game time before which Escape is ignored; each transition pushes it forward, e.g. by 2
    /// seconds.
    /// </summary>
    float _nextPanelTime;


    public bool anim;
   
	void Awake()
	{
	}
    void Start()
    {
		// Sets the time scale to 1 so the WaitForSeconds delays in panelSwap run at normal speed.
		Time.timeScale =1;
        string _isLoginOnce = PlayerPrefs.GetString("_isLoginOnce");
        if (_isLoginOnce != "True")
        {
            PlayerPrefs.SetString("_isLoginOnce", "True");
            PlayerPrefs.SetFloat("Sfx", 0.5f);
            PlayerPrefs.SetFloat("VolumeLevel", 0.5f);
            PlayerPrefs.SetInt("Controller",0);
            // Car 1 starts owned and chosen; CarSelection reads these through the car1 and car
            // keys.
            PlayerPrefs.SetInt("car1",1);
            PlayerPrefs.SetInt("car",1);
            PlayerPrefs.SetString("AD", "True");
            PlayerPrefs.SetInt("soundOnOff", 0);
        }

        if (_isLoginOnce == "True")
        {
            print(" isLoginOnce " + _isLoginOnce);
        }
		bgSound.enabled=true;

        TotalScore = PlayerPrefs.GetInt("TotalScore");

        if (PlayerPrefs.GetInt("soundOnOff")==0)
        {
            if (AudioListener.pause)
            {
                AudioListener.pause = false;
            }
        }

		LoadUI ();
    }
    
	public void LoadUI(float delay = 0f,int forward =1)
	{
		// A panel whose throw is 1 is treated as on screen. With UINumber 0, Escape closes the
		// warning or the settings back to the main menu, or brings up the warning over the main
		// menu.
		if (PlayerPrefs.GetInt ("UINumber") == 0) {
			if(_warningScreen[0].GetComponent<Animator>().GetInteger("throw")==1){
				StartCoroutine(panelSwap(_warningScreen[0].GetComponent<Animator>(),2,0f));
				StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(),1,1f));
			}
			else if(_setting[0].GetComponent<Animator>().GetInteger("throw")==1){
				StartCoroutine(panelSwap(_setting[0].GetComponent<Animator>(),2,0f));
				StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(),1,1f));
			}
			else if(mainMenu[0].GetComponent<Animator>().GetInteger("throw")==1){
				StartCoroutine(panelSwap(_warningScreen[0].GetComponent<Animator>(),1,1f));
				StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(),2,0f));
			}
			else{
				StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(),forward,delay));
			}
		} else if (PlayerPrefs.GetInt ("UINumber") == 1) {
			if(_garage[0].GetComponent<Animator>().GetInteger("throw")==1){
				garage(1);
				Debug.Log (0);
			}
			else if(_vehicleSlection[0].GetComponent<Animator>().GetInteger("throw")==1){
				setMenuNumber(0);
				vehicleBack();
				Debug.Log (1);
			}
			else{
				StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(),forward,delay));
				Debug.Log (2);
			}
		}
		else{
			// With any other UINumber, leaving level selection steps back to vehicles and sets
			// UINumber 1.
			if(_levelSelection[0].GetComponent<Animator>().GetInteger("throw")==1){

				setMenuNumber(1);
				levelBack();
			}
			else{
				StartCoroutine(panelSwap(_levelSelection[0].GetComponent<Animator>(),forward,delay));
			}
		}
	}

	public void resetGame(){
		PlayerPrefs.DeleteAll ();
		Start ();
		// Start runs first so car1 is owned again before CarSelection rereads PlayerPrefs;
		// UINumber now reads 0.
		carSelection.ResetGame ();
		levelselection.ResetGame ();
		Debug.Log(PlayerPrefs.GetInt("UINumber"));
	}
	public void warning_cancel()
	{
		// The stored UINumber is passed as LoadUI's delay, so with UINumber 2 a fallback swap
		// waits 2 seconds.
		LoadUI (PlayerPrefs.GetInt ("UINumber"));
		Debug.Log (PlayerPrefs.GetInt ("UINumber"));
	}

    public void clickSound()
    {
        
    }
    public void Quit_app()
    {
        Application.Quit();
    }

    void Update()
    {
        
        // Escape works at most once per window: pressed at 5.0 s with a 2 s window, it next works
        // from 7.0 s.
        if (Input.GetKeyDown(KeyCode.Escape) && _nextPanelTime<=Time.time)
        {
            warning_cancel();
            _nextPanelTime = 2 + Time.time;



        }
    }

    public void soundOnOff()
    {
        // Sprite 1 and pref value 1 mean paused; while the pref is 0, the Start methods here and
        // in CarSelection and LevelSelection unpause audio.
        AudioListener.pause =! AudioListener.pause;
        
        if (AudioListener.pause)
        {
            soudnBttn.overrideSprite = soundBttnTexture[1];
            PlayerPrefs.SetInt("soundOnOff", 1);
        }

        else
        {
            soudnBttn.overrideSprite = soundBttnTexture[0];
            PlayerPrefs.SetInt("soundOnOff", 0);
        }

       
    }
    public void play()
    {
        // No delay is given, so the main menu leaves after panelSwap's default of 1 second and
        // vehicle selection arrives after 3.
        StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(), 2));
        StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), 1, 3));
        _nextPanelTime = 2 + Time.time;
    }
    public void vehicleBack()
    {
        StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), 2, 0f));
        StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(),1, 0f));
        _nextPanelTime = 2 + Time.time;
    }
    public void vehiclePlay()
    {
        StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), 2, 0f));
        StartCoroutine(panelSwap(_levelSelection[0].GetComponent<Animator>(), 1,0.5f));
        _nextPanelTime = 2 + Time.time;
    }

    public void loadingPanel() {
        StartCoroutine(panelSwap(_loadingScreen[0].GetComponent<Animator>(), 1,1));
        StartCoroutine(panelSwap(_levelSelection[0].GetComponent<Animator>(), 2, 0f));
    }
    public void levelBack()
    {

        StartCoroutine(panelSwap(_levelSelection[0].GetComponent<Animator>(), 2, 0f));
        StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), 1,1));
        _nextPanelTime = 0.2f + Time.time;
    }

    public void garage(int i = 0)
    {
        // 0 opens the garage from vehicle selection; any other value returns to vehicle selection.
        if (i == 0)
        {
            StartCoroutine(panelSwap(_garage[0].GetComponent<Animator>(), 1, 2));
            StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), 2, 0f));
        }
        else
        {
            StartCoroutine(panelSwap(_garage[0].GetComponent<Animator>(), 2, 0f));
            StartCoroutine(panelSwap(_vehicleSlection[0].GetComponent<Animator>(), 1,1));
        }
        _nextPanelTime = 2 + Time.time;
    }
    
    public void Setting(int i=0)
    {
        Debug.Log("Setting");

        // 0 opens settings from the main menu; any other value returns to the main menu.
        if (i == 0)
        {
			StartCoroutine(panelSwap(_setting[0].GetComponent<Animator>(), 1, 2));
			StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(), 2, 0f));
        }
        else
        {
            StartCoroutine(panelSwap(_setting[0].GetComponent<Animator>(), 2, 0f));
            StartCoroutine(panelSwap(mainMenu[0].GetComponent<Animator>(), 1, 1));
        }
        _nextPanelTime = 3 + Time.time;
    }

    IEnumerator panelSwap(Animator anim, int i = 0, float delay = 1f)
    {
        
        // WaitForSeconds uses scaled time, so the swap does not finish while Time.timeScale is 0.
        yield return new WaitForSeconds(delay);
        anim.SetInteger("throw", i);
    }
    public void Moregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
    }

	public void setMenuNumber(int i=0){
		PlayerPrefs.SetInt ("UINumber", i);
	}
}
