/*
 * Loads the music and effects slider values from PlayerPrefs and saves them as the sliders change;
 * only the music value is applied, to AudioListener.volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour {
    
    [SerializeField]
    private Slider sfx;

    [SerializeField]
    private Slider music;

	// Use this for initialization
	void Start () {
        music.value = PlayerPrefs.GetFloat("VolumeLevel", MainMenuBttn_Click.DefaultVolumeLevel);
        AudioListener.volume = music.value;
        // A missing Sfx key reads as 0, while music falls back to 0.5.
        sfx.value = PlayerPrefs.GetFloat("Sfx");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void sfxHandler()
    {
        PlayerPrefs.SetFloat("Sfx",sfx.value);
    }

    public void musicHandler()
    {
        AudioListener.volume = music.value;
        PlayerPrefs.SetFloat("VolumeLevel", music.value);
    }
}
