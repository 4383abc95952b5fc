/*
 * Shows the "music" pref in a toggle on wake. When ToggleMusic is called, it stores the toggle's
 * state and enables or disables the music source to match.
 */
using UnityEngine;
using UnityEngine.UI;
public class MusicControler : MonoBehaviour {

    public Toggle musicTogle;
    public AudioSource Musix;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void Awake()
    {
            // A missing key reads as 0, so the toggle starts off until the pref has been set.
            if (PlayerPrefs.GetInt("music") == 1)
            {
                musicTogle.isOn = true;

            }
            else
            {
                musicTogle.isOn = false;
            }    
        
    }

    public void ToggleMusic()
    {
        if (musicTogle.isOn)
        {
            Debug.Log("True");
            PlayerPrefs.SetInt("music",1);
            Musix.enabled = true;
        }
        else
        {
            Debug.Log("False");
            PlayerPrefs.SetInt("music", 0);
            Musix.enabled = false;
        }
    }
}//class
