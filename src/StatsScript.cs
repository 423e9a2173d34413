using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows stored totals for the game named by statWindow. Any other value leaves title and text as
/// laid out in the scene.
/// </summary>
public class StatsScript : MonoBehaviour
{

    //Creates public stats
    public Text title, statsText;

    //Runs on start
    void Start()
    {
        
        Application.targetFrameRate = 60;

        //Tap Challenge show stats
        if (PlayerPrefs.GetString("statWindow") == "TC")
        {
            showTCStats();
        }

        //Coin Challenge show stats
        else if (PlayerPrefs.GetString("statWindow") == "CC")
        {

            showCCStats();
        }

        //Bullseye Challenge show stats
        else if (PlayerPrefs.GetString("statWindow") == "BC")
        {
            showBCStats();
        }
        
        else if (PlayerPrefs.GetString("statWindow") == "WC")
        {
            showWCStats();
        }
    }

    //Runs once a frame
    void Update()
    {

        // Escape is also the Android back button, so back returns to the menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("MainMenu");
        }

    }
    
    //Displayes stats for Tap Challenge
    void showTCStats()
    {
        title.text = "Tap Challenge Stats";
        statsText.text = "Total Taps: " + PlayerPrefs.GetInt("TapChallengeTC") + "\nHigh Score: " + PlayerPrefs.GetInt("TapChallengeHS") + "\nGames Played: " + PlayerPrefs.GetInt("TapChallengeGP");
    }

    //Displayes stats for Coin Challenge
    void showCCStats()
    {
        title.text = "Coin Challenge Stats";
        statsText.text = "Coins Collected: " + PlayerPrefs.GetInt("GrabEmCC") + "\nHigh Score: " + PlayerPrefs.GetInt("GrabEmHS") + "\nGames Played: " + PlayerPrefs.GetInt("GrabEmGP");
    }

    //Displayes stats for Bullseye Challenge
    void showBCStats()
    {

        title.text = "Bullseye Challenge Stats";
        // BullseyeTC grows on every ring hit, so "Bullseyes Hit" is the sum of all four colours,
        // not only yellow.
        statsText.text = "Bullseyes Hit: " + PlayerPrefs.GetInt("BullseyeTC") + "\nHigh Score: " + PlayerPrefs.GetInt("BullseyeHS") + "\nGames Played: " + PlayerPrefs.GetInt("BullseyeGP") + "\n\nBlacks Hit: " + PlayerPrefs.GetInt("BullseyeBlacks") + "\nBlues Hit: " + PlayerPrefs.GetInt("BullseyeBlues") + "\nReds Hit: " + PlayerPrefs.GetInt("BullseyeReds") + "\nBullseyes: " + PlayerPrefs.GetInt("BullseyeYellows") + "\n";

    }

    //Displayes stats for Word Challenge
    void showWCStats()
    {

        title.text = "Word Challenge Stats";
        statsText.text = "Letters Typed: " + PlayerPrefs.GetInt("WordTC") + "\nHigh Score: " + PlayerPrefs.GetInt("WordHS") + "\nGames Played: " + PlayerPrefs.GetInt("WordGP");

    }

    //Sets the active scene to MainMenu when "toMainMenu()" is triggered from the back button on the word stats
    public void toMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
