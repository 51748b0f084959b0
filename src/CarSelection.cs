/*
 * Lets the player browse three cars, buy locked ones with coins and choose one to drive, keeping
 * coins and ownership in PlayerPrefs. Start reads coins and ownership flags, finds the Prev and
 * Next buttons, then refreshes the view with checkLockIcon. The arrow buttons, busselection and
 * Buy_bttn change state and then call checkLockIcon again. The static carNumber runs from 1 to 3.
 * It indexes price and iconOnOff directly, and players and car at carNumber - 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {
	
	public float smooth;
	public static string player_car;
    public static int carNumber;
	public Text TotalCoin;
	public Text insufficient;
	public Image [] lockIcon;
	public enum playerTypes{mesh, image};
	public playerTypes playertype = playerTypes.image;
	public Sprite [] performanceSprite;
	public Image performanceImage;
	public Button buy;
	public Button garage;
	public GameObject[] CostText;
	public GameObject[] BuyText;
	/// <summary>
	/// Ownership flags indexed by car number 1 to 3, where 1 means owned. saveGameData overwrites
	/// slots 1 to 3 from PlayerPrefs, so these starting values last only until Start.
	/// </summary>
	int[] iconOnOff = new int[] {0,1,1,1};
	/// <summary>
	/// Coin cost by car number, e.g. car 3 costs 10000.
	/// </summary>
	int [] price = new int[]{0,0,5000,10000};
	private Vector3 newPosition;
	public GameObject [] players;
	private  Button carButton1;
	private Button carButton2;
	private Button carButton3;
	int totalCoins;
	public  Sprite [] car;
	public  Image car_;
	public GameObject storePanel;
    public int[,] specsSize = new int[,]
    {
        {   -50 , -60,  -80 ,   -60},
        {   -40 , -50,  -70 ,   -30},
        {   -35 , -30 , -50 ,   -10}
    };
    public Image[] specs;
    public Transform[] camPostion;
    private void Awake()
    {
    }
    private void Start()
    {
        UpdateCoin();
        saveGameData();
        // The buttons must be found before checkLockIcon runs, because it sets their interactable
        // state; GameObject.Find only finds active objects.
        carButton1 = GameObject.Find("Prev").GetComponent<Button>();
        carButton2 = GameObject.Find("Next").GetComponent<Button>();
        carNumber = 1;
        checkLockIcon();
        if (PlayerPrefs.GetInt("soundOnOff") == 0)
        {
            if (AudioListener.pause)
            {
                AudioListener.pause = false;
            }
        }
    }

    public void UpdateCoin()
	{
		totalCoins = PlayerPrefs.GetInt("Coin");
		TotalCoin.text = totalCoins + ""; 
	}

	void Update()
	{

	}

	void saveGameData()
	{
		// A car with no saved key reads as 0, meaning locked; MainMenuBttn_Click sets car1 to 1 on
		// first run.
		int firstCar = PlayerPrefs.GetInt ("car1");
		int secondCar = PlayerPrefs.GetInt ("car2");
		int thirdCar = PlayerPrefs.GetInt ("car3");

		iconOnOff[1] =firstCar;
		iconOnOff[2] =secondCar;
		iconOnOff[3] =thirdCar;
	}

    void changeStat()
    {
        float stat1 = Mathf.Lerp(specs[0].rectTransform.sizeDelta.x , specsSize[(carNumber - 1), 0],(1 * Time.deltaTime));
        float stat2 = Mathf.Lerp(specs[1].rectTransform.sizeDelta.x, specsSize[(carNumber - 1), 1], (1 * Time.deltaTime));
        float stat3 = Mathf.Lerp(specs[2].rectTransform.sizeDelta.x, specsSize[(carNumber - 1), 2], (1 * Time.deltaTime));
        float stat4 = Mathf.Lerp(specs[3].rectTransform.sizeDelta.x, specsSize[(carNumber - 1), 3], (1 * Time.deltaTime));

        specs[0].rectTransform.sizeDelta = new Vector2(stat1, specs[0].rectTransform.sizeDelta.y);
        specs[1].rectTransform.sizeDelta = new Vector2(stat2, specs[1].rectTransform.sizeDelta.y);
        specs[2].rectTransform.sizeDelta = new Vector2(stat3, specs[2].rectTransform.sizeDelta.y);
        specs[3].rectTransform.sizeDelta = new Vector2(stat4, specs[3].rectTransform.sizeDelta.y);
    }
    public void left_bttn()
    {
        // Keeps carNumber at 1 or above so players[carNumber - 1] stays in range.
        if (carNumber > 1)
        {
            carNumber--;
            Camera.main.GetComponent<Flying_Camera>().setMount(players[carNumber - 1].transform);
            checkLockIcon();
        }
    }
    public void right_bttn()
    {
        if (carNumber < 3)
        {
            carNumber++;
            Camera.main.GetComponent<Flying_Camera>().setMount(players[carNumber - 1 ].transform);
            checkLockIcon();
        }
    }
    public void store()
    {
        
    }

   

    /// <summary>
    /// busNumber must be 1 to 3, because checkLockIcon reads car[busNumber - 1] and
    /// iconOnOff[busNumber].
    /// </summary>
    public void busselection(int busNumber)
	{
		
		carNumber = busNumber;
		checkLockIcon ();
	}

	public void Drive_bttn()
	{		
		// Stores the car under "car" only when it is owned; otherwise the earlier choice stays. In
		// both cases LevelSelection's Start is then rerun to refresh which levels are open.
		if (carNumber == 1)
		{
			if(iconOnOff[carNumber] == 1){
				PlayerPrefs.SetInt("car",1);
			}
		}
		if (carNumber == 2)
		{
			if(iconOnOff[carNumber] == 1){
				PlayerPrefs.SetInt("car",2);
			}
		}
		if (carNumber == 3)
		{
			if(iconOnOff[carNumber] == 1){
				PlayerPrefs.SetInt("car",3);
			}
		}
		
		Debug.Log (carNumber);
       
        LevelSelection load =FindObjectOfType(typeof(LevelSelection)) as LevelSelection;
        load.ResetGame();
    }

	public void Buy_bttn()
	{
		// Example: with 12000 coins on car 3, 12000 >= 10000 leaves 2000, which is saved as Coin,
		// and car3 is marked owned. With too few coins, storePanel opens instead.
		if (totalCoins >= price [carNumber]) {
			int tCoins = totalCoins - price [carNumber];
			totalCoins = tCoins;
			PlayerPrefs.SetInt("Coin",tCoins);
			if(carNumber == 1){
				PlayerPrefs.SetInt("car1",1);

			}if(carNumber == 2){
				PlayerPrefs.SetInt("car2",1);

			}if(carNumber == 3){
				PlayerPrefs.SetInt("car3",1);

			}
			
			// Rereads ownership from PlayerPrefs, so the car now shows as unlocked.
			checkLockIcon();
			TotalCoin.text = tCoins + "";
		} else {
			storePanel.SetActive (true);
		}
	}
	public void Select_bttn()
	{
	}
	public void Back_bttn()
	{
	}
	public void checkLockIcon()
	{
        // Prev is disabled on the first car and Next on the last, car 3.
        if (carNumber == 1)
        {
            carButton1.interactable = false;

        }
        else
            carButton1.interactable = true;
        if (carNumber == 3)
        {
            carButton2.interactable = false;


        }

        else
            carButton2.interactable = true;

          if (playertype == playerTypes.image) {
			car_.overrideSprite = car[carNumber-1];
		}
		// Any refresh hides the store panel that Buy_bttn may have opened.
		storePanel.SetActive (false);
		saveGameData ();
		// Owned cars hide the lock and the price and show the garage button; locked cars show
		// price[carNumber] and enable buy.
		if (iconOnOff [carNumber] == 1) {
			lockIcon[0].enabled = false;
			buy.interactable = false;
			garage.gameObject.SetActive(true);
			BuyText[0].transform.parent.transform.gameObject.SetActive(false);
			CostText[0].transform.parent.transform.gameObject.SetActive(false);
		}else{
			CostText[0].transform.parent.transform.gameObject.SetActive(true);
			CostText [0].GetComponent<Text> ().text = price [carNumber] + "";
			lockIcon[0].enabled = true;
			buy.interactable = true;
			garage.gameObject.SetActive(false);
			BuyText[0].transform.parent.transform.gameObject.SetActive(true);
			
		}
	}
	public void storeBttn()
	{
	}
    public void ResetGame()
    {
        // Rerunning Start rereads coins and ownership and returns to car 1, e.g. after
        // MainMenuBttn_Click.resetGame clears PlayerPrefs.
        Start();
    }
 
}
