using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Main menu. It sets up stored stats on first run and signs in to Google Play Games. Each
/// challenge starts on a tap, or opens its stats on a 1.5-second hold.
/// </summary>
public class MainMenuScript : MonoBehaviour
{

    //Creates private variables
    private bool connectedToGooglePlayServices, isTapButtonDown, isCoinButtonDown, isBullseyeButtonDown, isWordButtonDown;

    //Creates public variables
    public Text googleAuthText;

    //Runs on start
    void Start()
    {

        Application.targetFrameRate = 60;

        //Chesks if game has been played before
        if (!PlayerPrefs.HasKey("HasPlayed"))
        {

            //Sets variables
            PlayerPrefs.SetInt("HasPlayed", 1);
            // Guarded by HasPlayed, so stored stats are written only on the first run and never
            // reset afterwards.
            PlayerPrefs.SetInt("TapChallengeHS", 0);
            PlayerPrefs.SetInt("TapChallengeTC", 0);
            PlayerPrefs.SetInt("TapChallengeGP", 0);
            PlayerPrefs.SetInt("GrabEmHS", 0);
            PlayerPrefs.SetInt("GrabEmCC", 0);
            PlayerPrefs.SetInt("GrabEmGP", 0);
            PlayerPrefs.SetInt("BullseyeHS", 0);
            PlayerPrefs.SetInt("BullseyeTC", 0);
            PlayerPrefs.SetInt("BullseyeGP", 0);
            PlayerPrefs.SetInt("BullseyeBlacks", 0);
            PlayerPrefs.SetInt("BullseyeBlues", 0);
            PlayerPrefs.SetInt("BullseyeReds", 0);
            PlayerPrefs.SetInt("BullseyeYellows", 0);
            PlayerPrefs.SetInt("WordHS", 0);
            PlayerPrefs.SetInt("WordTC", 0);
            PlayerPrefs.SetInt("WordGP", 0);

        }

        //Sets up Google Play Games Services
        GooglePlayGames.PlayGamesPlatform.Activate();
        // Activate must run before any Social call so those calls go to Play Games.
        googleAuthText.gameObject.SetActive(false);
        connectedToGooglePlayServices = false;
        // The sign-in result arrives in a callback, and the flag stays false until one succeeds.
        // The main-menu achievement below is reported on every menu load.
        googlePlayConnect();

        //Achievements
        Social.ReportProgress("MAIN_MENU_ACHIEVEMENT_ID", 100.0f, (bool success) =>
        {
        });

    }

    void Update()
    {

    }

    //Connects to googlePlay achievements or prints failure
    private void googlePlayConnect()
    {
        //Chesks if player is connected to GPlayGames
        if (!connectedToGooglePlayServices)
        {
            //Connects to GPlay pros
            Social.localUser.Authenticate((bool success) =>
            {
                // The flag is only ever set to true, so a later failure leaves an earlier success
                // in place.
                if (success)
                {
                    //Sets that player is connected
                    connectedToGooglePlayServices = success;
                }
                else
                {
                    //Shows why the connection failed
                    StartCoroutine(showFailure());
                }
            });
        }
    }

    //Print the reason why player cannot connect to GPlay Services
    IEnumerator showFailure()
    {
        // The failure text shows for 3 seconds.
        googleAuthText.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        googleAuthText.gameObject.SetActive(false);
    }

    //Shows Achievements
    public void showAchievements()
    {
        googlePlayConnect();

        // Opens the achievements screen only when a sign-in callback has already reported success.
        if (connectedToGooglePlayServices)
        {
            Social.ShowAchievementsUI();
        }

    }

    //Sows Leaderboards
    public void showLeaderboards()
    {
        googlePlayConnect();

        if (connectedToGooglePlayServices)
        {
            Social.ShowLeaderboardUI();
        }
    }

    //Loads Stats
    public void goToStats()
    {
        SceneManager.LoadScene("Stats");
    }

    //Tests if player holds down the button for a certain time to show stats
    public void tapButtonDown()
    {
        // A press starts a 1.5-second wait. Releasing first loads the game scene, which destroys
        // this menu and stops the wait. Holding past it opens the stats instead.
        isTapButtonDown = true;

        StartCoroutine(tapStats());
    }

    //goes to the tap games stats if the button is held for a certian amound of time
    IEnumerator tapStats()
    {

        if (isTapButtonDown)
        {
           
            yield return new WaitForSeconds(1.5f);
        }

        if (isTapButtonDown)
        {

            // This code must match one StatsScript checks: TC, CC, BC or WC.
            PlayerPrefs.SetString("statWindow", "TC");
            SceneManager.LoadScene("Stats");

        }
        
    }

    //Sets the active scene to "TapChallenge" when "tapButtonUp()" is triggered from the tap mainMenuButton
    public void tapButtonUp()
    {
        SceneManager.LoadScene("TapChallenge");
    }

    //Tests if player holds down the button for a certain time to show stats
    public void coinButtonDown()
    {

        isCoinButtonDown = true;

        StartCoroutine(coinStats());

    }

    //goes to the coin games stats if the button is held for a certian amound of time
    IEnumerator coinStats()
    {

        if (isCoinButtonDown)
        {

            yield return new WaitForSeconds(1.5f);
        }

        if (isCoinButtonDown)
        {

            PlayerPrefs.SetString("statWindow", "CC");
            SceneManager.LoadScene("Stats");

        }

    }

    //Sets the acive scene to "GrabEm" when "coinButtonUp()" is triggered from coin mainMenuButton
    public void coinButtonUp()
    {
        SceneManager.LoadScene("GrabEm");
    }

    //Tests if player holds down the button for a certain time to show stats
    public void bullseyeButtonDown()
    {

        isBullseyeButtonDown = true;

        StartCoroutine(bullseyeStats());

    }

    //goes to the bullseye games stats if the button is held for a certian amound of time
    IEnumerator bullseyeStats()
    {

        if (isBullseyeButtonDown)
        {

            yield return new WaitForSeconds(1.5f);
        }

        if (isBullseyeButtonDown)
        {

            PlayerPrefs.SetString("statWindow", "BC");
            SceneManager.LoadScene("Stats");

        }

    }
    
    public void bullseyeButtonUp()
    {
        SceneManager.LoadScene("BullseyeChallenge");
    }

    //Tests if player holds down the button for a certain time to show stats
    public void wordButtonDown()
    {

        isWordButtonDown = true;

        StartCoroutine(WordStats());

    }

    //goes to the word games stats if the button is held for a certian amound of time
    IEnumerator WordStats()
    {

        if (isWordButtonDown)
        {

            yield return new WaitForSeconds(1.5f);
        }

        if (isWordButtonDown)
        {

            PlayerPrefs.SetString("statWindow", "WC");
            SceneManager.LoadScene("Stats");

        }
    }

    //Sets the acive scene to "WordChallenge" when "WordButtonUp()" is triggered from word mainMenuButton
    public void WordButtonUp()
    {
        SceneManager.LoadScene("WordChallenge");
    }
}
