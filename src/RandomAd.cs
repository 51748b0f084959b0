/*
 * Shows a random sprite from AdList on this object's Image. Start clears the static AdLoaded flag,
 * and Update loads an ad whenever that flag is false, recording the chosen index in the static
 * AdNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomAd : MonoBehaviour {

    public Sprite[] AdList;
    public static int AdNumber;
    public static bool AdLoaded;
    int randomNumber;

    int nextValue;
    bool newValue = false;

    void Start () {

        AdLoaded = false;
    }
    
    // Update is called once per frame
    void Update () {

        if(!AdLoaded)
        {
            loadAd();
        }
       
    }

    void loadAd()
    {
        // The integer overload excludes the upper bound, so the index lies in 0..Length-1.
        AdNumber = UnityEngine.Random.Range(0, AdList.Length);



        gameObject.GetComponent<Image>().overrideSprite = AdList[AdNumber];

        AdLoaded = true;
    }
}
