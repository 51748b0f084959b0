/*
 * Holds arrays of player and weapon objects and shows one of each, chosen by the saved
 * "Player_num" and "weapon_num" prefs. Each loader first deactivates every entry in its array.
 */
using UnityEngine;

public class Player_Weapon_manager : MonoBehaviour {

    public GameObject[] Player;
    public GameObject[] weapon;

    int Current_player_num;
    int Current_weapon_num;

    // Use this for initialization
    void Start () {
	
	}

    public void Next_player()
    {
     
    }

    public void Prev_player()
    {
    }

    public void Next_weapon()
    {
    }

    public void Prev_weapon()
    {
    }

    void LoadPlayer()
    {
        for (int i = 0; i < Player.Length; i++)
        {
            Player[i].SetActive(false);
        }
        Current_player_num = PlayerPrefs.GetInt("Player_num");

        // A stored value n above 0 is treated as 1-based and activates entry n-1; 0, which is also
        // what a missing key reads as, activates the first entry. Example: a stored 3 shows
        // Player[2].
        if (Current_player_num == 0)
        {
            Player[0].SetActive(true);
        }
        else
        {
            Player[Current_player_num - 1].SetActive(true);
        }

    }

    void Loadweapon()
    {
        for(int i= 0; i<weapon.Length; i++)
        {
            weapon[i].SetActive(false);
        }
        Current_weapon_num = PlayerPrefs.GetInt("weapon_num");

        if (Current_weapon_num==0)
        {
            weapon[0].SetActive(true);
        }
        else
        {
            weapon[Current_weapon_num - 1].SetActive(true);
        }

    }
}
