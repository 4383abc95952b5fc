/*
 * Runs one play session. Start reads the chosen level from PlayerPrefs, activates that level's
 * objects, and playerPosition sizes the two UI bars and places the player. After that, enemies
 * drive play through SendMessage: CalculatePlayerHealth lowers health and starts MenuGameOver once
 * health falls below 20, and TotalKill counts kills and starts MenuComplete at the level's kill
 * count. Both coroutines show an entry of menues and then set Time.timeScale to 0; UnLoadMenu sets
 * it back to 1. Level unlocking lives in the "levelup" pref, which PlayerPrefSet raises when the
 * newest unlocked level is finished.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    private int enemyCount;
    private int total_enemy;
    /// <summary>
    /// Set the first time health drops below 20, so later hits start no second game-over coroutine.
    /// </summary>
    private bool gameover;
    public GameObject player;
    public GameObject[] PlayerPoints;
    public GameObject[] Levels;
    public Slider PlayerHealth;
    public Slider EnemyHealth;
    /// <summary>
    /// Indexed by number: 1 is opened by the pause button, 2 by MenuGameOver and 3 by MenuComplete.
    /// </summary>
    public GameObject[] menues;
    private int target_enemy;
    /// <summary>
    /// Uses the same units as the PlayerHealth slider. It is 300 by default, and playerPosition
    /// raises it to 400 for levels 5 to 7.
    /// </summary>
    public float health = 300f;

    /// <summary>
    /// Static, so UIController sets it without a reference. It is true while LoadMenu has a menu up
    /// and false after UnLoadMenu or Resume.
    /// </summary>
    public static bool is_touch = false;
     void Awake()
    {
    }

      void Start()
    {
        
        is_touch = false;
        gameover = false;
        enemyCount = 0;
        // A missing key reads as 0, so the first run stores 2. With LevelComplete's num < levelup
        // test, this leaves only level 1 playable at first.
        if (PlayerPrefs.GetInt("levelup")==0)
        {
            PlayerPrefs.SetInt("levelup",2);
        }
        else
        {
            
        }

        if (Application.loadedLevelName == "1")//1 is the number of GameScene 
        {
            // The stored level number is used directly as the index, so Levels needs an entry at
            // every index up to the highest level.
            Levels[PlayerPrefs.GetInt("myLevel")].SetActive(true);
            playerPosition();

            // GameObject.Find returns only active objects, so all three Military groups must be
            // active in the scene when Start runs. Level 7 toggles none of them.
            if (PlayerPrefs.GetInt("myLevel") == 1 || PlayerPrefs.GetInt("myLevel") == 2)
            {
                GameObject.Find("Military-1&2").SetActive(true);
                GameObject.Find("Military-3&4").SetActive(false);
                GameObject.Find("Military-5&6").SetActive(false);
            }

            else if (PlayerPrefs.GetInt("myLevel") == 3 || PlayerPrefs.GetInt("myLevel") == 4)
            {
                GameObject.Find("Military-1&2").SetActive(false);
                GameObject.Find("Military-3&4").SetActive(true);
                GameObject.Find("Military-5&6").SetActive(false);
            }

            else if (PlayerPrefs.GetInt("myLevel") == 5 || PlayerPrefs.GetInt("myLevel") == 6)
            {
                GameObject.Find("Military-1&2").SetActive(false);
                GameObject.Find("Military-3&4").SetActive(false);
                GameObject.Find("Military-5&6").SetActive(true);
            }
        }
    }

    void Update()
    {
        // Escape quits only on the main menu, detected either by an active MainMenu object or by
        // the scene name.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameObject.Find("MainMenu") || Application.loadedLevelName == "MainMenu")
            {
                Application.Quit();
            }
        }
    }

    /// <summary>
    /// Called by enemies through SendMessage with damage per frame, e.g. 0.05. Starting from 300,
    /// that takes (300 - 20) / 0.05 = 5600 hits before health falls below 20.
    /// </summary>
    void CalculatePlayerHealth(float hp)
    {
        health = health - hp;
        PlayerHealth.value = PlayerHealth.value - hp;
        if (health < 20 && !gameover)
        {
            if (gameover) return;
            gameover = true;
                StartCoroutine(MenuGameOver());
        }
    }

    public void LoadMenu(int index)
    {
        GameManager.is_touch = true;
        menues[index].SetActiveRecursively(true);
    }

    /// <summary>
    /// Always restores normal time, so callers that resume play need not set timeScale themselves.
    /// </summary>
    public void UnLoadMenu(int index)
    {
        GameManager.is_touch = false;
        menues[index].SetActiveRecursively(false);
        Time.timeScale = 1f;
    }


    /// <summary>
    /// Each killed enemy calls this with 1. It adds to the run's count, shrinks the enemy bar and
    /// adds to the lifetime "TotalKills" pref.
    /// </summary>
    void TotalKill(int enemy_kill)
    {
        enemyCount = enemyCount + enemy_kill;
        Debug.Log("enemyCount :" + enemyCount);
        EnemyHealth.value = EnemyHealth.value - enemy_kill;
        Debug.Log(enemy_kill);
        PlayerPrefs.SetInt("TotalKills", PlayerPrefs.GetInt("TotalKills") + enemy_kill);
        // The count must equal the level's target exactly: 6, 7, 12, 13, 13, 15 and 7 for levels 1
        // to 7. Any other stored level never completes here.
        if (PlayerPrefs.GetInt("myLevel") == 1)
        {
            if (enemyCount == 6)
            {
                StartCoroutine(MenuComplete());
            }
        }
        else if (PlayerPrefs.GetInt("myLevel") == 2)
        {
            if (enemyCount == 7)
            {
                StartCoroutine(MenuComplete());
            }
        }
        else if (PlayerPrefs.GetInt("myLevel") == 3)
        {
            if (enemyCount == 12)
            {
                StartCoroutine(MenuComplete());
            }
        }
        else if (PlayerPrefs.GetInt("myLevel") == 4)
        {
            if (enemyCount == 13)
            {
                StartCoroutine(MenuComplete());
            }
        }
        else if (PlayerPrefs.GetInt("myLevel") == 5)
        {
            if (enemyCount == 13)
            {
                StartCoroutine(MenuComplete());
            }
        }
        else if (PlayerPrefs.GetInt("myLevel") == 6)
        {
            if (enemyCount == 15)
            {
                StartCoroutine(MenuComplete());
            }
        }
        else if (PlayerPrefs.GetInt("myLevel") == 7)
        {
            if (enemyCount == 7)
            {
                StartCoroutine(MenuComplete());
            }
        }
    }
    /// <summary>
    /// Unlocks a level only when the finished level is the newest unlocked one. Example: levelup 3
    /// and myLevel 2 differ by 1, so levelup becomes 4; replaying level 1 differs by 2 and changes
    /// nothing.
    /// </summary>
    private void PlayerPrefSet()
    {
        //check lavel up
        if (PlayerPrefs.GetInt("myLevel") < PlayerPrefs.GetInt("levelup"))
        {
            if (PlayerPrefs.GetInt("levelup") - PlayerPrefs.GetInt("myLevel") == 1)
            {
                PlayerPrefs.SetInt("levelup", PlayerPrefs.GetInt("levelup") + 1);
            }
        }
    }
    /// <summary>
    /// Freezing time is the last step because WaitForSeconds counts scaled time. The 3 s and 0.5 s
    /// waits would never end once timeScale is 0.
    /// </summary>
    IEnumerator MenuComplete()
    {
        PlayerPrefSet();
        
        yield return new WaitForSeconds(3);
        LoadMenu(3);
        yield return new WaitForSeconds(0.5f);
        enemyCount = 0;
        Time.timeScale = 0f;
    }

    IEnumerator MenuGameOver()
    {
        LoadMenu(2);
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 0f;
    }
    /// <summary>
    /// The enemy bar starts full at target_enemy and counts down as TotalKill subtracts. Levels 2
    /// to 7 move the player to PlayerPoints[level - 2].
    /// </summary>
    public void playerPosition()
    {
        if (PlayerPrefs.GetInt("myLevel") == 1)
        {
            PlayerHealth.maxValue = 300;
            PlayerHealth.value = 300;
            target_enemy = 6;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
        }
        // Level 1 is handled by its own if and sets no position, so the player stays where the
        // scene places it.
        if (PlayerPrefs.GetInt("myLevel") == 2)
        {
            PlayerHealth.maxValue = 300;
            PlayerHealth.value = 300;
            target_enemy = 7;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
            player.transform.position = PlayerPoints[0].transform.position;
        }
        else if (PlayerPrefs.GetInt("myLevel") == 3)
        {
            PlayerHealth.maxValue = 300;
            PlayerHealth.value = 300;
            target_enemy = 11;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
            player.transform.position = PlayerPoints[1].transform.position;
        }
        else if (PlayerPrefs.GetInt("myLevel") == 4)
        {
            PlayerHealth.maxValue = 300;
            PlayerHealth.value = 300;
            target_enemy = 12;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
            player.transform.position = PlayerPoints[2].transform.position;
        }
        else if (PlayerPrefs.GetInt("myLevel") == 5)
        {
            PlayerHealth.maxValue = 400;
            PlayerHealth.value = 400;
            health = 400;
            target_enemy = 13;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
            player.transform.position = PlayerPoints[3].transform.position;
        }
        else if (PlayerPrefs.GetInt("myLevel") == 6)
        {
            PlayerHealth.maxValue = 400;
            PlayerHealth.value = 400;
            health = 400;
            target_enemy = 15;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
            player.transform.position = PlayerPoints[4].transform.position;
        }
        else if (PlayerPrefs.GetInt("myLevel") == 7)
        {
            PlayerHealth.maxValue = 400;
            PlayerHealth.value = 400;
            health = 400;
            target_enemy = 7;
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
            player.transform.position = PlayerPoints[5].transform.position;
        }
    }
}
