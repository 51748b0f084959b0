/*
 * Character selection screen. The arrow buttons move currentPlayer through 0..3, ignoring presses
 * for one second after each accepted one. checkLockIcon shows only the matching child of
 * playerList and switches the UI between a locked state (price, buy button) and an owned state
 * (select button). Ownership is read from the PlayerPrefs keys "Player"+index into iconOnOff.
 * Buying spends from the "SCORE" pref and sets that flag, and selecting stores "mainPlayer" and
 * passes the index to MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerSelect : MonoBehaviour {

    [SerializeField]
    GameObject playerList;
    int currentPlayer;
    MainMenu mainMenu;
    /// <summary>
    /// Ownership flags per character, where 1 means owned; saveGameData reloads only indices from 1
    /// upward, so index 0 keeps its initial 1.
    /// </summary>
    int[] iconOnOff = { 1, 1, 1, 1 };
    /// <summary>
    /// Price per character index, with the first character free.
    /// </summary>
    int[] price = { 0, 2000, 5000, 10000};
    int totalCoins;

    [SerializeField]
    Text TotalCoin;

    [SerializeField]
    Text CostText;

    [SerializeField]
    Text BuyText;

    [SerializeField]
    GameObject msg;

    [SerializeField]
    Image lockIcon;

    [SerializeField]
    Button buy;

    [SerializeField]
    Button selectBttn;

    /// <summary>
    /// Presses before this time are ignored; each accepted press moves it buttonPressDelay seconds
    /// past the current time.
    /// </summary>
    float nextPressButtonTime = 0.0f;
    float buttonPressDelay = 1.0f;
    // Use this for initialization
    void Start () {
        mainMenu = GetComponent<MainMenu>();
        UpdateCoin();
        checkLockIcon();
        

    }

    public void left_bttn()
    {

        if (Time.time < nextPressButtonTime)
            return;

        nextPressButtonTime = buttonPressDelay + Time.time;
        if (currentPlayer >0)
        {
            currentPlayer = currentPlayer - 1;
            checkLockIcon();
        }
        
    }

    public void right_bttn()
    {

        if (Time.time < nextPressButtonTime)
            return;

        nextPressButtonTime = buttonPressDelay + Time.time;
        // The upper bound 3 matches the four entries of iconOnOff and price.
        if (currentPlayer <3)
        {
            currentPlayer = currentPlayer + 1;
            checkLockIcon();
        }
        
    }

    public void checkLockIcon()
    {
        for (int i = 0; i < playerList.transform.childCount; i++)
        {
            if (currentPlayer == i)
            {
                playerList.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                playerList.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        saveGameData();

        msg.SetActive(false);

        // Example: on character 2 with "Player2" stored as 0, the lock icon, buy button and a cost
        // text of 5000 appear, and the select button is hidden.
        if (iconOnOff[currentPlayer] == 1)
        {
            lockIcon.enabled = false;
            buy.interactable = false;

            BuyText.transform.parent.transform.gameObject.SetActive(false);

            CostText.transform.parent.transform.gameObject.SetActive(false);
            chectSlectBttn();
        }
        else
        {
            CostText.transform.parent.transform.gameObject.SetActive(true);
            CostText.GetComponent<Text>().text= price[currentPlayer] + string.Empty;
            lockIcon.enabled = true;
            buy.interactable = true;
            BuyText.transform.parent.transform.gameObject.SetActive(true);
            selectBttn.gameObject.SetActive(false);
        }
    }

    public void UpdateCoin()
    {
        totalCoins = PlayerPrefs.GetInt("SCORE");
        TotalCoin.text = totalCoins + string.Empty;
    }


    void saveGameData()
    {


        // A key that was never saved reads as 0, so every character from index 1 counts as locked
        // until bought.
        for (int i = 1; i < playerList.transform.childCount; i++)
        {
            iconOnOff[i] = PlayerPrefs.GetInt("Player" + i);
        }
    }

    public void Buy_bttn()
    {
        UpdateCoin();
        // Example: with 6000 coins, buying character 2 (price 5000) leaves 1000 in "SCORE", sets
        // "Player2" to 1, and checkLockIcon then switches the screen to the owned state.
        if (totalCoins >= price[currentPlayer])
        {
            int tempCoins = totalCoins - price[currentPlayer];
            PlayerPrefs.SetInt("SCORE", tempCoins);
            UpdateCoin();
            PlayerPrefs.SetInt("Player" + currentPlayer, 1);
            checkLockIcon();

        }
        else
        {
            msg.SetActive(true);
        }
    }

    public void SelectSword()
    {
        selectBttn.gameObject.SetActive(false);
        PlayerPrefs.SetInt("mainPlayer", currentPlayer);
        mainMenu.mainWeapon = currentPlayer;
        Debug.Log(currentPlayer);
    }

    /// <summary>
    /// The select button stays hidden while the shown character is already the saved main one.
    /// </summary>
    void chectSlectBttn()
    {
        if (PlayerPrefs.GetInt("mainPlayer") == currentPlayer)
        {
            selectBttn.gameObject.SetActive(false);
        }
        else
        {
            selectBttn.gameObject.SetActive(true);
        }
    }
}
