using UnityEngine;

public class weaponL : MonoBehaviour {

	public GameObject[] weapons;
	int currentWeapon;

	/// <summary>
	/// Shows the player's weapon number weaponN and hides the others.
	/// </summary>
	public void enableCurrectWeapon(int weaponN)
	{
		for (int i = 0; i < weapons.Length; i++)
		{
			weapons[i].SetActive(i == weaponN);
		}
		currentWeapon = weaponN;
	}

	/// <summary>
	/// The trail of the weapon shown.
	/// </summary>
	public MeleeWeaponTrail returnTrail()
	{
		return weapons[currentWeapon].GetComponent<MeleeWeaponTrail>();
	}
}
