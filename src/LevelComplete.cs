/*
 * Drives the level-select screen. Awake parses each level button's object name as its level
 * number, and Start enables the button only if that number is below the "levelup" pref. BtnControl
 * stores the chosen level in "myLevel" and shows its preview picture. proceed then loads the
 * "loading" scene after 2.5 seconds, and BtnBack returns to build index 0. Clicks play btnSound
 * only when the "sound" pref is 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class LevelComplete : MonoBehaviour
{

    public GameObject LevelDefPic;
    public AudioSource btnSound;
    public GameObject[] LevelPic;
    private Button myButton;
    public int num;
    void Awake()
    {
        // On objects without a Button, num keeps its inspector value. A Button's object name must
        // be a plain integer, since int.Parse throws on anything else.
        if (gameObject.GetComponent<Button>())
        { 
            myButton = GetComponent<Button>();
            num = int.Parse(myButton.name);
        }
       
        Debug.Log("Number isssssssssssssssssssssssssss:  " + num);
    }
    // Use this for initialization
    void Start()
    {
        LevelDefPic.SetActive(true);
        if (myButton)//check: if a button component exist on a gameobject otherwise it throws exception 
        {
            Debug.Log("LevelUp isiiiiiiiiiiiiiiiiii:  " + PlayerPrefs.GetInt("levelup"));
            // Example: with levelup 3, buttons 1 and 2 are playable and buttons 3 onward are
            // locked.
            if (num < PlayerPrefs.GetInt("levelup"))//set level
            {
                myButton.interactable = true;
            }
            else
            {
                myButton.interactable = false;
            }
        }
        // Every preview starts hidden, and the default picture stays shown until a level is
        // picked.
        for (int i = 0; i < LevelPic.Length; i++)
        {
            LevelPic[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// "myLevel" is written first because GameManager and UIController read it in later scenes.
    /// Level n shows LevelPic[n - 1] and hides the other pictures and the default one. A level
    /// outside 1 to 6 is stored but leaves the pictures as they are.
    /// </summary>
    public void BtnControl(int level)
    {
        PlayerPrefs.SetInt("myLevel",level);
        if (PlayerPrefs.GetInt("sound") == 1)
        {

            btnSound.Play();
        }
        Debug.Log("Level Selected:  " + level);
        if (PlayerPrefs.GetInt("myLevel") == 1)
        {
            LevelPic[0].SetActive(true);
            LevelPic[1].SetActive(false);
            LevelPic[2].SetActive(false);
            LevelPic[3].SetActive(false);
            LevelPic[4].SetActive(false);
            LevelPic[5].SetActive(false);
            LevelDefPic.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("myLevel") == 2)
        {
            LevelPic[0].SetActive(false);
            LevelPic[1].SetActive(true);
            LevelPic[2].SetActive(false);
            LevelPic[3].SetActive(false);
            LevelPic[4].SetActive(false);
            LevelPic[5].SetActive(false);
            LevelDefPic.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("myLevel") == 3)
        {
            LevelPic[0].SetActive(false);
            LevelPic[1].SetActive(false);
            LevelPic[2].SetActive(true);
            LevelPic[3].SetActive(false);
            LevelPic[4].SetActive(false);
            LevelPic[5].SetActive(false);
            LevelDefPic.SetActive(false);
        }
        else if(PlayerPrefs.GetInt("myLevel") == 4)
        {
            LevelPic[0].SetActive(false);
            LevelPic[1].SetActive(false);
            LevelPic[2].SetActive(false);
            LevelPic[3].SetActive(true);
            LevelPic[4].SetActive(false);
            LevelPic[5].SetActive(false);  
            LevelDefPic.SetActive(false);

        }
        else if (PlayerPrefs.GetInt("myLevel") == 5)
        {
            LevelPic[0].SetActive(false);
            LevelPic[1].SetActive(false);
            LevelPic[2].SetActive(false);
            LevelPic[3].SetActive(false);
            LevelPic[4].SetActive(true);
            LevelPic[5].SetActive(false);
            LevelDefPic.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("myLevel") == 6)
        {
            LevelPic[0].SetActive(false);
            LevelPic[1].SetActive(false);
            LevelPic[2].SetActive(false);
            LevelPic[3].SetActive(false);
            LevelPic[4].SetActive(false);
            LevelPic[5].SetActive(true);
            LevelDefPic.SetActive(false);
        }

    }
    public void proceed()
    {
        AdsManager.instance.ShowUnityAd();
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            btnSound.Play();
        }
        Debug.Log("your Selected Level:   " + PlayerPrefs.GetInt("myLevel"));
        StartCoroutine(LoadLevel());
    }
    /// <summary>
    /// The two waits add up to 2.5 seconds of scaled time before the loading scene opens.
    /// </summary>
    IEnumerator LoadLevel()
    {
        
        yield return new WaitForSeconds(2);
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("loading");

    }
    public void BtnBack(string btnback)
    {
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            btnSound.Play();
        }
        // Any other string only plays the click sound.
        if (btnback == "back")
        {
            AdsManager.instance.HideBanner();
            Application.LoadLevel(0);
        }
    }
}//class
