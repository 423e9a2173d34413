using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

/// <summary>
/// One 30-second coin round. score and coinCount are static so CoinController can add to them, and
/// Start zeroes them on each reload.
/// </summary>
public class GrabEmScript : MonoBehaviour
{

    // Creates public variables
    public GameObject coin, canvas;
    public Button minusButtton, homeButton, playAgainButton;
    public static int score, coinCount;
    public Text timeText, ScoreText, AGText, AGScore;
    

    // Creates private variables
    private int minusScore;
    private float timeLeft;
    private bool spawningCoins;
    private GameObject[] gameObjects;
    private bool gameOver;

    // Runs on start
    void Start()
    {

        Application.targetFrameRate = 60;

        // Sets variables
        timeLeft = 31;
        gameOver = false;
        score = 0;
        coinCount = 0;
        minusScore = 0;
        spawningCoins = false;
        AGText.gameObject.SetActive(false);
        AGScore.gameObject.SetActive(false);

        playAgainButton.gameObject.SetActive(false);
        homeButton.gameObject.SetActive(false);

    }

    //Runs once a frame
    void Update()
    {

        //Decreases timer
        timeLeft -= Time.deltaTime;

        //Creates coin if game is shouldn't be over and coins aren't being spawned
        if (timeLeft < 31 && timeLeft > 1 && !spawningCoins)
        {

            // Spawning runs while more than 1 second is left. After that the else branch ends the
            // round once.
            makeCoins();
            Debug.Log("Calling MakeCoins");

        }

        //Ends game if timer is up
        else if (!gameOver)
        {

            GameOver();

        }

        // Escape is also the Android back button, so back leaves the round for the menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("MainMenu");
        }


        //Updates texts
        timeText.text = "Time: " + (int)timeLeft;
        ScoreText.text = "Score: " + score;
        
    }

    //Sounds to show game over section
    void GameOver()
    {

        Debug.Log("GameOver");

        //Sets game Over to true
        gameOver = true;

        //Gets all the coins
        gameObjects = GameObject.FindGameObjectsWithTag("Coins");

        //Destroys them
        for (int i = 0; i < gameObjects.Length; i++)
        {
            Destroy(gameObjects[i]);
        }

        //Chanes the state of different game objects
        timeText.gameObject.SetActive(false);
        // Hiding the background button stops taps after the round from subtracting points.
        minusButtton.gameObject.SetActive(false);
        ScoreText.gameObject.SetActive(false);
        

        AGScore.gameObject.SetActive(true);
        AGScore.text = "Score: " + score;

        //Sets after game text
        AGText.text = "You Collected " + coinCount + " Coins!" + "\n" + "You hit the background " + minusScore + " times" + "\n";
        AGText.gameObject.SetActive(true);

        homeButton.gameObject.SetActive(true);
        playAgainButton.gameObject.SetActive(true);

        //Sets highscore
        PlayerPrefs.SetInt("GrabEmGP", PlayerPrefs.GetInt("GrabEmGP") + 1);
        // The leaderboard gets a score only when it beats the stored best. A score of 0 or less
        // never does.
        if (score > PlayerPrefs.GetInt("GrabEmHS"))
        {
            PlayerPrefs.SetInt("GrabEmHS", score);

            Social.ReportScore(score, "COIN_LEADERBOARD_ID", (bool success) =>
            {

            });
        }

        achievements();

    }

    void achievements()
    {

        if (score > 175)
        {
            Social.ReportProgress("COIN_LEGEND_ACHIEVEMENT_ID", 100.0f, (bool success) =>
            {
            });
        }

        if (score > 150)
        {
            Social.ReportProgress("COIN_GRAND_MASTER_ACHIEVEMENT_ID",100.0f, (bool success) =>
            {
            });
        }

        if (score > 100)
        {
            Social.ReportProgress("COIN_COLLECTOR_ACHIEVEMENT_ID", 100.0f, (bool success) =>
            {
            });
        }

        if (score > 75)
        {
            Social.ReportProgress("COIN_EVEN_HIGHER_ACHIEVEMENT_ID", 100.0f, (bool success) =>
            {
            });
        }

        if (score > 50)
        {
            Social.ReportProgress("COIN_HIGHER_AND_HIGHER_ACHIEVEMENT_ID", 100.0f, (bool success) =>
            {
            });
        }

        // Uses the stored best of all three games, so it passes only once every best is above its
        // threshold.
        if (PlayerPrefs.GetInt("TapChallengeHS") > 400 && PlayerPrefs.GetInt("BullseyeHS") > 1650 && PlayerPrefs.GetInt("GrabEmHS") > 175)
        {
            Social.ReportProgress("ALL_CHALLENGE_ACHIEVEMENT_ID", 100.0f, (bool success) =>
            {
            });
        }
    }

    //Creates coins
    void makeCoins()
    {

        //Creates coin every 5 seconds
        if ((int)timeLeft % 5 == 0 && !spawningCoins)
        {
            // A coin is made on every frame whose whole second is a multiple of 5 (30, 25, ... 5).
            // Each such second gives a burst, about 60 coins at 60 fps.
            spawningCoins = true;
            // Coins start above the top edge by 3/8 of the canvas width, with a side of 1/8 of it.
            // A canvas width of 1080 and centre y of 960 give y 2325 and size 135.
            Debug.Log("Got here");

            //Strores a reference to a new game object
            GameObject newCoin = Instantiate(coin, new Vector2(Random.Range(30, canvas.transform.position.x * 2 - 30), canvas.transform.position.y * 2 + canvas.GetComponent<RectTransform>().sizeDelta.x/8*3), Quaternion.identity);

            //Sets size
            newCoin.GetComponent<RectTransform>().sizeDelta = new Vector2(canvas.GetComponent<RectTransform>().sizeDelta.x / 8, canvas.GetComponent<RectTransform>().sizeDelta.x / 8);

            //Sets parent of new object
            newCoin.transform.SetParent(canvas.transform);

            //Logs
            Debug.Log("Created Coin");

            spawningCoins = false;

        }
    }

    //Subracts a point and increments minus score
    public void subtractPoint()
    {
        // Wired to the background, so tapping the background costs a point. The score can go below
        // zero.
        score -= 1;
        minusScore += 1;
    }

    
    //Sets the active scene to MainMenu when "goHome()" triggered from GrabEmHomeButton
    public void goHome()
    {
        SceneManager.LoadScene("MainMenu");
    }

    //Sets the active scene to the GrabEmGame scene when "playAgain()" is triggered from GrabEmPlayAgain
    public void playAgain()
    {
        SceneManager.LoadScene("GrabEm");
    }

}
