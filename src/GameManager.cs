/*
 * Runs the game across levels. Start resets state and begins level 1. Update watches the shared
 * enemy count and, once it reaches zero, opens the exit door and spawns items. The door then calls
 * OnLevelLoad, which shows the level panel, moves the player and builds the next room after
 * imageDelay. createNewLevel blocks Update while a level is being set up. The class also keeps the
 * level clock, the score and the saved master volume, and posts and fetches an online high score
 * table.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    public int level;
    public bool createNewLevel;
    /// <summary>
    /// Set in Start without a duplicate check, so the last GameManager to start becomes the
    /// instance.
    /// </summary>
    public static GameManager instance;
    public GameObject LevelTransitionPanel;
    public GameObject levelImage;
    public Text levelText;
    public Text gameOverText;
    public float imageDelay;
    public GameObject newGameButton;
    public Slider volumeSlider;
    public Text timeText;
    public Text scoreText;
    public Text highScoreText;
    public InputField nameInput;
    public int score;
    private string playerName;

    public AudioClip[] successClips;
    public AudioClip gameOverClip;

    public RectTransform scorePanel;


    private string addScoreURL = "http://highscores.example/against_magic/addscore.php?";
    private string getScoreURL = "http://highscores.example/against_magic/display.php";


    /// <summary>
    /// startTime moves forward by each gap between rooms, so the clock counts only time spent in
    /// rooms; pauseTime marks when that gap began.
    /// </summary>
    private float startTime;
    private float pauseTime;

    public bool showHelp;

    void Start() {
        showHelp = true;
        startTime = Time.time;
        pauseTime = Time.time;

        setTimeText();

        instance = this;

        // The listener is registered before the saved value is applied, so a saved value that
        // differs from the slider's current value also reaches AudioManager. With no saved key,
        // GetFloat returns 0.
        volumeSlider.onValueChanged.AddListener((float a) => { changeVolume(); });

        volumeSlider.value = PlayerPrefs.GetFloat("master_volume");

        level = 0;
        LevelTransitionPanel.SetActive(false);
        scorePanel.gameObject.SetActive(false);
        gameOverText.text = string.Empty;
        imageDelay = 1f;
        createNewLevel = true;
        // timeScale carries across scene loads, and GameOver sets it to 0, so it is reset here.
        Time.timeScale = 1;
        InitGame();
    }

    private void Update() {
        if (createNewLevel)
            return;

        // Checked only while createNewLevel is false, and setting it true first means the door and
        // items fire once per room.
        if (EnemyStats.enemyCount <= 0) {
            createNewLevel = true;
            AudioManager.instance.PlayMultiple(successClips);
            GameObject.Find("Room").GetComponent<RoomGenerator>().door_out_instance.GetComponent<DoorController>().openDoor();
            GameObject.Find("Room").GetComponent<RoomGenerator>().GenerateItems();
        }

        setTimeText();
    }

    public void OnLevelLoad() {
        InitGame();
    }

    private void InitGame() {
        scorePanel.gameObject.SetActive(false);
        // The panel counts from 1, while GenerateRoom receives level - 1, so the first room gets
        // 0.
        level++;
        LevelTransitionPanel.SetActive(true);
        levelText.text = "Level " + level.ToString();
        // The fixed point where the player is placed at the start of every level.
        Vector3 newposition = new Vector3(1.57f, 2.25f, 0f);
        GameObject.FindGameObjectWithTag("Player").transform.position = newposition;
        // Invoke runs on scaled time; timeScale is set to 1 on the next line, within the same
        // frame.
        Invoke("StartNewLevel", imageDelay);
        Time.timeScale = 1;
    }

    public void StartNewLevel() {
        GameObject.Find("Room").GetComponent<RoomGenerator>().GenerateRoom(level - 1);
        LevelTransitionPanel.SetActive(false);
        createNewLevel = false;

        // Example: the door opens at 30 s and the room starts at 33 s, so startTime moves 3 s
        // later and the clock resumes where it stopped. For level 1, pauseTime was set in Start,
        // so the first imageDelay is left out too. The display is not updated while createNewLevel
        // is true.
        startTime += (Time.time - pauseTime);
    }

    public void GameOver() {
        scorePanel.gameObject.SetActive(true);
        LevelTransitionPanel.SetActive(true);
        levelText.text = "Game Over";
        gameOverText.text = "Score: " + score.ToString();
        newGameButton.SetActive(true);
        Cursor.visible = true;
        Time.timeScale = 0f;
        AudioManager.instance.PlaySingle(gameOverClip);
        getHighscore();
    }

    public void NewGame() {
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    public void changeVolume() {
        AudioManager.instance.SetMasterVolume(volumeSlider.value);
    }

    public void saveVolume() {
        PlayerPrefs.SetFloat("master_volume", volumeSlider.value);
    }

    public void addScore(int amount) {
        score += amount;
        scoreText.text = "Score: " + score.ToString();
    }

    public void sendHighscore() {
        // The two requests start together and do not wait for each other, so the fetched table may
        // not yet include the posted score.
        StartCoroutine(PostScores());
        StartCoroutine(GetScores());
    }

    public void getHighscore() {
        StartCoroutine(GetScores());
    }

    void setTimeText() {
        // Whole minutes and seconds, both zero-padded: 125 s shows as 02:05.
        timeText.text = Mathf.Floor((Time.time - startTime) / 60f).ToString("00") + ":" + Mathf.Floor((Time.time - startTime) % 60f).ToString("00");
    }

    public void timeOpenDoor() {
        pauseTime = Time.time;
    }

    IEnumerator PostScores() {
        playerName = nameInput.text;
        // The name is URL-escaped; the score is appended as is.
        string post_url = addScoreURL + "name=" + WWW.EscapeURL(playerName) + "&score=" + score;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW(post_url);
        yield return hs_post; // Wait until the download is done

        if (hs_post.error != null) {
            print("There was an error posting the high score: " + hs_post.error);
        }
    }

    // remember to use StartCoroutine when calling this function!
    IEnumerator GetScores() {
        WWW hs_get = new WWW(getScoreURL);
        yield return hs_get;

        if (hs_get.error == null) {
            // The reply is split on ';' and read as name and score pairs; the Length - 1 bound
            // drops any odd trailing element, so "a;40;b;30;" gives two rows. On error the text is
            // left as it was.
            string[] onlineHighscore = hs_get.text.Split(";"[0]);

            highScoreText.text = "Highscore:\n";

            for (int i = 0; i < onlineHighscore.Length - 1; i += 2)
            {
                highScoreText.text += onlineHighscore[i] + "\t" + onlineHighscore[i + 1] + "\n";
            }
        }
    }

    public void DestroyAllProjectiles() {
        GameObject projectiles = GameObject.Find("Projectiles");
        // Destroys every child of the object named Projectiles; projectiles that are not parented
        // there are left alone.
        foreach (Transform child in projectiles.transform) {
            Destroy(child.gameObject);
        }
    }

    public void DestroyAllItems() {
        GameObject items = GameObject.Find("Items");
        foreach (Transform child in items.transform) {
            Destroy(child.gameObject);
        }
    }

}
