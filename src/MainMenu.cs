/*
 * Writes first-run defaults, guarded by the _isLoginOnce flag, and starts level selection.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	private void Start()
	{
		string _isLoginOnce = PlayerPrefs.GetString ("_isLoginOnce");
		if(_isLoginOnce!="True"){
			PlayerPrefs.SetString ("_isLoginOnce","True");
			PlayerPrefs.SetFloat("Sfx",0.5f);
			PlayerPrefs.SetFloat("VolumeLevel",0.5f);
			PlayerPrefs.SetInt("mainPlayer",0);
			PlayerPrefs.SetInt("mainPlayer",0);
			PlayerPrefs.SetString ("AD","True");
			PlayerPrefs.SetInt ("soundOnOff",0);
        }
    }
	[HideInInspector]
	public int mainPlayer;
	[HideInInspector]
	public int mainWeapon;
    public void _play(){
        bl_SceneLoader load = FindObjectOfType(typeof(bl_SceneLoader)) as bl_SceneLoader;
        load.LoadLevel("LevelSelection");
        // TotalLevel is set back to 1 on every play, which limits LevelSelection to its first
        // button.
        PlayerPrefs.SetInt("TotalLevel",1);
        Debug.Log(mainPlayer);
    }
    public void ResetGame()
    {
        // After DeleteAll the flag is gone, so Start writes the defaults again.
        PlayerPrefs.DeleteAll();
        Start();
    }
}
