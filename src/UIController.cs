/*
 * Handles menu and in-game buttons and the sound and music settings. Awake applies the stored
 * settings and, in the game scene, shows the weapon-swap button for some levels; Start resets time
 * and writes first-run defaults. BtnControl chooses its behaviour from which menu root object is
 * active. It reaches GameManager only by SendMessage to the object named GameManager, so the menu
 * indexes here must match GameManager.menues. Buttons play btnSound only while the "sound" pref is
 * 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class UIController : MonoBehaviour
{
    public Toggle Tmusic;
    public AudioSource Musix;
    public Toggle Sounds;
    public AudioSource btnSound;
    public GameObject Btn_swap;
    public GameObject settingPnl;
    public GameObject aboutpnl;
    void Awake()
    {
        if (Application.loadedLevelName == "1")
        {
            // The swap button is shown for levels 2 and 4 to 7 and hidden for level 1, level 3 and
            // any other value.
            if (PlayerPrefs.GetInt("myLevel") == 2 || PlayerPrefs.GetInt("myLevel") == 4 || PlayerPrefs.GetInt("myLevel") == 5 || PlayerPrefs.GetInt("myLevel") == 6 || PlayerPrefs.GetInt("myLevel") == 7)
            {

                Btn_swap.SetActive(true);
            }
            else
            {
                Btn_swap.SetActive(false);
            }
        }

        CheckSoundToggle();


        
        // The default of 1 makes a missing pref count as on, so music plays on a first run. The
        // toggle is set only in the scene at build index 0, and nothing changes here when music is
        // off.
        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            if (Application.loadedLevel == 0)
            {

                Tmusic.isOn = true;
            }
            Musix.Play();
        }
        else
        {
            if (Application.loadedLevel == 0)
            {

            }
        }
    }
    void CheckSoundToggle()
    {
        // Uses the same default of 1 as music. Only the toggle is updated, because each click in
        // BtnControl reads "sound" itself.
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {

            if (Application.loadedLevel == 0)
            {

                Sounds.isOn = true;
            }
        }
        else
        {
            if (Application.loadedLevel == 0)
            {

            }
        }
    }
    /// <summary>
    /// Both first-run flags default sound and music to on. This runs after Awake, which reads a
    /// missing setting as on to match.
    /// </summary>
    void Start()
    {
        // Time.timeScale carries over between scenes, and the end menus leave it at 0. Resetting
        // it here makes the new scene run at normal speed even when the button that loaded it did
        // not.
        Time.timeScale = 1f;
        if (PlayerPrefs.GetInt("sound_first") == 0)
        {
            PlayerPrefs.SetInt("sound_first", 1);
            PlayerPrefs.SetInt("sound", 1);
        }

        if (PlayerPrefs.GetInt("music_first") == 0)
        {
            PlayerPrefs.SetInt("music_first", 1);
            PlayerPrefs.SetInt("music", 1);
        }
    }

    IEnumerator BtnPlay()
    {
        
        yield return new WaitForSeconds(1);
        Application.LoadLevel("LevelCompleteLoader");
    }
    /// <summary>
    /// GameObject.Find sees only active objects, so the branch follows whichever menu root is
    /// active. The roots are checked in order: MainMenu, PauseMenu, GameOver, then LevelUp; with
    /// none active, the click counts as an in-game button. In the four menu branches, a name that
    /// matches no case does nothing.
    /// </summary>
    public void BtnControl(string btnName)
    {
        if (GameObject.Find("MainMenu"))
        {
            if (btnName == "Play")
            {
                AdsManager.instance.ShowInterstitial();
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                StartCoroutine(BtnPlay());
            }
            else if (btnName == "Rate")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                 Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.commandoshooter");
            }
            else if (btnName == "More")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                 Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
            }
            else if (btnName == "Setting")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    btnSound.Play();
                }

                // Setting, about, backToSetting and BackToMenu only switch which of the two panels
                // is visible; none of them changes scene.
                settingPnl.SetActive(true);
            }

            else if (btnName == "privacy")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    btnSound.Play();
                }
                Application.OpenURL("http://www.studio.example/games/privacypolicy.html");
            }
            else if (btnName == "about")
            {
                Debug.Log("About Btn Clickedddd");
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    btnSound.Play();
                }

                aboutpnl.SetActive(true);
                settingPnl.SetActive(false);
            }
            else if (btnName == "backToSetting")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    btnSound.Play();
                }

                aboutpnl.SetActive(false);
                settingPnl.SetActive(true);
            }
            else if (btnName == "BackToMenu")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    btnSound.Play();
                }
                settingPnl.SetActive(false);
                
            }
        }
        else if (GameObject.Find("PauseMenu"))
        {

            if (btnName == "Resume")
            {
                // Clears the menu flag, then hides pause menu 1. UnLoadMenu also restores
                // timeScale.
                GameManager.is_touch = false;
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
                Time.timeScale = 1f;

            }
            else if (btnName == "Retry")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                // Time is restored before reloading because timeScale carries into the reloaded
                // scene.
                Time.timeScale = 1f;
                GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
                Application.LoadLevelAsync(Application.loadedLevel);
            }

            else if (btnName == "Main")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                Time.timeScale = 1f;
                GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
                // Loads build index 1, not the current scene.
                Application.LoadLevelAsync(1);
            }
        }
        else if (GameObject.Find("GameOver"))
        {

            if (btnName == "Retry")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                Time.timeScale = 1f;
                GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
                Application.LoadLevelAsync(Application.loadedLevel);
            }
            else if (btnName == "Main")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                Application.LoadLevel("MainMenu");
                
            }

        }
        else if (GameObject.Find("LevelUp"))
        {
            Debug.Log("Level complete");
            if (btnName == "Next")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                // After level 7 this loads build index 1. Otherwise it hides completion menu 3 and
                // loads "LevelCompleteLoader". "myLevel" is not changed here.
                if (PlayerPrefs.GetInt("myLevel") == 7)
                {

                    Application.LoadLevel(1);
                }
                else
                {
                    GameObject.Find("GameManager").SendMessage("UnLoadMenu", 3);
                    Application.LoadLevel("LevelCompleteLoader");

                }
            }
            else if (btnName == "Main")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                Debug.Log("main button press");
                Application.LoadLevel("MainMenu");
            }
                else if (btnName == "Retrys")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                Time.timeScale = 1f;
                GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
                Application.LoadLevelAsync(Application.loadedLevel);
            }
        }
        else
        {
            // In-game buttons play the click here, before the name is checked.
            if (PlayerPrefs.GetInt("sound") == 1)
            {
                btnSound.Play();
            }
            // Opens menu 1 and then freezes time. Resume in the PauseMenu branch undoes both.
            if (btnName == "Pause")
            {
                GameManager.is_touch = true;
                GameObject.Find("GameManager").SendMessage("LoadMenu", 1);
                Time.timeScale = 0f;
            }
            else if (btnName == "swap")
            {
                if (PlayerPrefs.GetInt("sound") == 1)
                {

                    btnSound.Play();
                }
                // An object tagged WeaponManager must exist, since FindWithTag returns null
                // otherwise.
                GameObject.FindWithTag("WeaponManager").SendMessage("swapGun");
            }
        }
    }




    /// <summary>
    /// Stores the toggle state as 1 or 0 in "music", the pref Awake reads with a default of 1, and
    /// starts or pauses the source right away.
    /// </summary>
    public void ToggleMusic()
    {
        if (Tmusic.isOn)
        {
            PlayerPrefs.SetInt("music", 1);
            Musix.Play();
        }
        else
        {
            PlayerPrefs.SetInt("music", 0);
            Musix.Pause();
        }
    }
 
    

    /// <summary>
    /// Only the pref changes. Every button handler reads "sound" at click time, so the new setting
    /// applies from the next click.
    /// </summary>
    public void ToggleSound()
    {
        if (Sounds.isOn)
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
        }
    }
}//class
