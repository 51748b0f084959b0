/*
 * Upgrade shop. Coins live in the "Coin" pref, and each upgrade level is stored under a key built
 * from the car number, "_shope_", the shop number, "_" and the item number. getData loads the
 * levels for the car chosen in CarSelection into the sliders and shows the next price for each.
 * Mall handles UI selection events: it parses the selected object's name and either buys a shop
 * level, switches item, or raises an item level. Coins are deducted and prefs written on each
 * purchase, and a shortfall shows a message for two seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Store : MonoBehaviour
{

    private int[] shope;
    private int[] shopeItem;
    private int[] itemType;

    /// <summary>
    /// currentShope and currentItem are 1-based and persist between Mall calls, so a later event
    /// applies to the shop and item chosen last.
    /// </summary>
    private int currentItemType;

    int currentShope = 1;
    int currentItem = 1;
    private int currentPlayer = 1;
    private int totalCoins;

    [SerializeField]
    GameObject InsufficentMessage;

    [SerializeField]
    Slider[] currentItemLevel;

    [SerializeField]
    Button[] shopButton;

    [SerializeField]
    Text TotalCoin;

    [SerializeField]
    Text[] updatePrice;

    /// <summary>
    /// The row is the car number minus one and the column is the current level minus one. Example:
    /// car 2 at level 3 pays 7000 for the next level.
    /// </summary>
    int[][] priceList = new int[][] { new int[] { 1000, 2000, 3000, 4000, 5000 }, new int[] { 3000, 5000, 7000, 9000, 11000 }, new int[] { 5000, 8000, 11000, 14000, 17000 } };

    void Start()
    {
        totalCoins = PlayerPrefs.GetInt("Coin");
        TotalCoin.text = totalCoins + string.Empty;
    }

    public void getData()
    {
        UpdateCoinText();
        currentPlayer = CarSelection.carNumber;
        Debug.Log(currentPlayer + " currentPlayer");
        for (int i = 0; i < currentItemLevel.Length; i++)
        {
            // Slider i and price text i belong to shop i+1 and show the level of its item 1.
            currentItemLevel[i].value = (float)PlayerPrefs.GetInt(currentPlayer + "_shope" + "_" + (i + 1) + "_" + 1);
            updatePrice[i].text = priceList[currentPlayer - 1][(int)currentItemLevel[i].value - 1] + string.Empty;
        }



    }

    // Update is called once per frame
    void Update()
    {

    }

    public void resetCurrentPlayerShop()
    {
        currentShope = 1;

    }

    public void Mall(BaseEventData bad)
    {
        if (bad.selectedObject == null)
        {
            return;
        }
        string n = bad.selectedObject.name;

        // Expects names such as "shope_2" or "shopeItem_3"; a name with no underscore, or with a
        // non-numeric second part, throws here.
        string[] spitedString = n.Split('_');
        int num = int.Parse(spitedString[1]);
        if (spitedString[0] == "shope")
        {
            currentShope = num;
            // Reloads the stored level first, so the price check uses the saved value rather than
            // whatever the slider last showed.
            currentItemLevel[currentShope - 1].value = PlayerPrefs.GetInt(currentPlayer + "_shope" + "_" + currentShope + "_" + 1);
            // The last priced level is the top one: nothing more is sold there.
            if (currentItemLevel[currentShope - 1].value >= priceList[currentPlayer - 1].Length)
            {
                return;
            }
                // Example: car 1 at level 2 with 2500 coins pays 2000, leaving 500; the level
                // becomes 3 and the shown price becomes 3000.
                if (priceList[currentPlayer - 1][(int)currentItemLevel[currentShope - 1].value - 1] <= totalCoins)
                {
                    totalCoins -= priceList[currentPlayer - 1][(int)currentItemLevel[currentShope - 1].value - 1];
                    PlayerPrefs.SetInt("Coin", totalCoins);
                    TotalCoin.text = totalCoins + string.Empty;

                    currentItemLevel[currentShope - 1].value = currentItemLevel[currentShope - 1].value + 1;
                    currentItemType = (int)currentItemLevel[currentShope - 1].value;
                    PlayerPrefs.SetInt(currentPlayer + "_shope" + "_" + currentShope + "_" + 1, currentItemType);

                    updatePrice[currentShope - 1].text = priceList[currentPlayer - 1][(int)currentItemLevel[currentShope - 1].value - 1] + string.Empty;
                }
                else
                {
                    Debug.Log("You have insufficent coin");
                    StartCoroutine(messageState(InsufficentMessage));

                }
        }
        else if (spitedString[0] == "shopeItem")
        {

            currentItem = num;
            currentItemLevel[currentShope - 1].value = PlayerPrefs.GetInt(currentPlayer + "_shope" + "_" + currentShope + "_" + currentItem);
            Debug.Log(currentShope + "_" + currentItem);
        }
        else if (currentItem >= 1 && PlayerPrefs.GetInt(currentPlayer + "_shope" + "_" + currentShope + "_" + (currentItem - 1)) > 4)
        {

            currentItemLevel[currentShope - 1].value += 1;

            currentItemType = (int)currentItemLevel[currentShope - 1].value;
            PlayerPrefs.SetInt(currentPlayer + "_shope" + "_" + currentShope + "_" + currentItem, currentItemType);


        }
        else if (currentItem == 1)
        {
            // Paid upgrade for item 1, priced from the same table as the shop buttons, up to the
            // last priced level.
            if (currentItemLevel[currentShope - 1].value >= priceList[currentPlayer - 1].Length)
            {
                return;
            }
            if (priceList[currentPlayer - 1][(int)currentItemLevel[currentShope - 1].value - 1] <= totalCoins)
            {
                totalCoins -= priceList[currentPlayer - 1][(int)currentItemLevel[currentShope - 1].value - 1];
                PlayerPrefs.SetInt("Coin", totalCoins);
                TotalCoin.text = totalCoins + string.Empty;

                currentItemLevel[currentShope - 1].value = currentItemLevel[currentShope - 1].value + 1;
                currentItemType = (int)currentItemLevel[currentShope - 1].value;
                PlayerPrefs.SetInt(currentPlayer + "_shope" + "_" + currentShope + "_" + currentItem, currentItemType);

                updatePrice[currentShope - 1].text = priceList[currentPlayer - 1][(int)currentItemLevel[currentShope - 1].value - 1] + string.Empty;
            }
            else
            {
                Debug.Log("You have insufficent coin");
                StartCoroutine(messageState(InsufficentMessage));
            }
        }
        else
        {
            // Otherwise nothing changes; the log names the item whose level has to pass 4 first.
            Debug.Log("First upgrade " + (currentItem - 1));
        }
    }

    public void UpdateCoinText()
    {
        totalCoins = PlayerPrefs.GetInt("Coin");
        TotalCoin.text = totalCoins + string.Empty;
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so the message stays up for two seconds of game time.
    /// </summary>
    IEnumerator messageState(GameObject message)
    {
        message.SetActive(true);
        yield return new WaitForSeconds(2);
        message.SetActive(false);
    }
}
