/*
 * Runs one timed target round on the canvas. Start resets the counters and hides the end-of-round
 * UI. Update counts the timer down and, once per whole second, calls createBullseye to place a
 * batch of targets. When under one second remains, gameOver clears the targets, shows the totals,
 * updates the PlayerPrefs stats, reports the score, and then calls achievements. The static score
 * and hit counters are raised by bullseyeController as targets are hit.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BullseyeScript : MonoBehaviour
{

    //Creates public variables
    public static int score, yellowHits, redHits, blueHits, blackHits;
    public Text scoreText, AGText, timeText;
    public GameObject canvas, bullseye;
    public Button playAgain, homeButton;

    //Creates private variables
    private float timeLeft;
    private int timeLastBuilt;
    private bool building, gameover;
    private GameObject[] allBullseyes;

    //Runs on start
    void Start()
    {

        Application.targetFrameRate = 60;

        //Sets variables
        yellowHits = 0;
        redHits = 0;
        blueHits = 0;
        blackHits = 0;
        score = 0;
        scoreText.gameObject.SetActive(false);
        timeLeft = 30;
        // The first frame drops (int)timeLeft to 29, which is below 30, so the first batch spawns
        // at once.
        timeLastBuilt = 30;
        gameover = false;
        playAgain.gameObject.SetActive(false);
        homeButton.gameObject.SetActive(false);
        AGText.gameObject.SetActive(false);

    }

    // Runs once a frame
    void Update()
    {

        //Decreases timer
        timeLeft -= Time.deltaTime;

        //Checks if game is over
        if (timeLeft < 1 && !gameover)
        {
            // Setting the gameover flag inside this call makes it run only once.
            gameOver();
        }

        else
        {
            timeText.text = "Time: " + (int)timeLeft;
        }

        //Creates targets sequentially
        if (timeLastBuilt > (int)timeLeft && !gameover)
        {
            createBullseye();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("MainMenu");
        }
    }

    //Creats a bullseye in a random pos
    void createBullseye()
    {

        int numBullseye = 1;

        // Storing the whole second means the next batch waits until (int)timeLeft falls one more
        // step, so there is one batch per second.
        timeLastBuilt = (int)timeLeft;
        

        //Makes more bullseyes as time goes on
        if (timeLeft < 5)
        {
            // For example, timeLeft 12.4 gives 4 targets, while 25 or more keeps the default of 1.
            numBullseye = 6;
        }

        else if (timeLeft < 10)
        {
            numBullseye = 5;
        }

        else if (timeLeft < 15)
        {
            numBullseye = 4;
        }

        else if (timeLeft < 20)
        {
            numBullseye = 3;
        }

        else if (timeLeft < 25)
        {
            numBullseye = 2;
        }
        

        for (int i = numBullseye; i > 0; i--)
        {

            //Logs
            Debug.Log("Creating Bullseye");
            // Doubling the canvas position gives its far edge, so x spans 30 to 30 short of the
            // right side. With the canvas centred at (540, 960), x runs from 30 to 1050 and y from
            // 30 to 1440, which keeps the top quarter clear.
            GameObject newBullseye = Instantiate(bullseye, new Vector2(Random.Range(30, canvas.transform.position.x * 2 - 30), Random.Range(30, canvas.transform.position.y * 2 - canvas.transform.position.y / 2)), Quaternion.identity);

            //Sets size
            newBullseye.GetComponent<RectTransform>().sizeDelta = new Vector2(canvas.GetComponent<RectTransform>().sizeDelta.x / 6, canvas.GetComponent<RectTransform>().sizeDelta.x / 6);

            //Sets parent of new object
            newBullseye.transform.SetParent(canvas.transform);

        }
    }
    
    //Sounds game is over
    void gameOver()
    {
        //Sets variables
        gameover = true;

        // This removes any targets still on screen, found by their Bullseye tag.
        allBullseyes = GameObject.FindGameObjectsWithTag("Bullseye");
        for (int i = 0; i < allBullseyes.Length; i++)
        {
            Destroy(allBullseyes[i]);
        }

        //Sets gameObjects and texts
        timeText.gameObject.SetActive(false);

        playAgain.gameObject.SetActive(true);
        homeButton.gameObject.SetActive(true);

        AGText.gameObject.SetActive(true);
        AGText.text = "Black hits: " + blackHits + "\nBlue hits: " + blueHits + "\nRed hits: " + redHits + "\nBullseyes: " + yellowHits + "\n";

        scoreText.text = "Score: " + score;
        scoreText.gameObject.SetActive(true);

        // A missing key reads as 0, so the first game stores 1.
        PlayerPrefs.SetInt("BullseyeGP", PlayerPrefs.GetInt("BullseyeGP") + 1);

        //Records score
        if (score > PlayerPrefs.GetInt("BullseyeHS"))
        {
            // The high score is replaced only when the new score is strictly greater.
            PlayerPrefs.SetInt("BullseyeHS", score);
        }

        //Reports leaderboard things
        Social.ReportScore(score, "BULLSEYE_LEADERBOARD_ID", (bool success) =>
        {
        });

        achievements();

    }

    /// <summary>
    /// Each check is independent, so a score of 1300 reports three achievements: pro, hit the
    /// target and getting warmed up.
    /// </summary>
    void achievements()
    {
        //Achievements
        if (score > 1650)
        {
            Social.ReportProgress("BULLSEYE_CHAMPION_ACHIEVEMENT_ID", 100.0f, (bool success) =>
            {
            });
        }

        if (score > 1500)
        {
            Social.ReportProgress("BULLSEYE_GRAND_MASTER_ACHIEVEMENT_ID", 100.0f, (bool success) =>
            {
            });
        }

        if (score > 1250)
        {
            Social.ReportProgress("BULLSEYE_PRO_ACHIEVEMENT_ID", 100.0f, (bool success) =>
            {
            });
        }

        if (score > 1000)
        {
            Social.ReportProgress("BULLSEYE_HIT_THE_TARGET_ACHIEVEMENT_ID", 100.0f, (bool success) =>
            {
            });
        }

        if (score > 500)
        {
            Social.ReportProgress("BULLSEYE_GETTING_WARMED_UP_ACHIEVEMENT_ID", 100.0f, (bool success) =>
            {
            });
        }

        // This uses the stored high scores of three games, so any of them can trigger it.
        // BullseyeHS has already been updated above.
        if (PlayerPrefs.GetInt("TapChallengeHS") > 400 && PlayerPrefs.GetInt("BullseyeHS") > 1650 && PlayerPrefs.GetInt("GrabEmHS") > 175)
        {
            Social.ReportProgress("ALL_CHALLENGE_ACHIEVEMENT_ID", 100.0f, (bool success) =>
            {
            });
        }
    }

    public void goHome()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void replay()
    {
        // Reloading the scene runs Start again, which resets the round.
        SceneManager.LoadScene("BullseyeChallenge");
    }
}
