using UnityEngine;

/// <summary>
/// Attached to each spawned target. It removes the target when its time runs out and scores the
/// ring that is tapped.
/// </summary>
public class bullseyeController : MonoBehaviour
{

    //Creates private variables
    float timeLeft;
    
    //Runs on start
    void Start()
    {
        timeLeft = 3;
    }

    //Runs once a frame
    void Update()
    {
        //Decreases timer
        timeLeft -= Time.deltaTime;

        //Calls timeUp if timer is over
        if (timeLeft < 1)
        {
            // Removal happens below 1, so a target lasts about 2 seconds, not 3.
            timeUp();
        }
    }

    //Destroys game object
    void timeUp()
    {
        Destroy(this.gameObject);
    }

    //Added to black button to add points
    public void blackScored()
    {

        // Ring values are 5, 10, 20 and 40 points for black, blue, red and yellow. Each hit also
        // adds to the stored per-colour count and to BullseyeTC, the total of all rings.
        Vibration.Vibrate(50);

        //Adds to score
        BullseyeScript.score += 5;

        //Increments black hits
        BullseyeScript.blackHits += 1;

        //Adds to black hits
        PlayerPrefs.SetInt("BullseyeBlacks", PlayerPrefs.GetInt("BullseyeBlacks") + 1);
        PlayerPrefs.SetInt("BullseyeTC", PlayerPrefs.GetInt("BullseyeTC") + 1);

        //Destroys gameObject
        Destroy(this.gameObject);        

    }

    //Added to blue button to add points
    public void blueScored()
    {

        Vibration.Vibrate(50);

        //Adds to score
        BullseyeScript.score += 10;

        //Increments blue hits
        BullseyeScript.blueHits += 1;

        //Adds to blue hits
        PlayerPrefs.SetInt("BullseyeBlues", PlayerPrefs.GetInt("BullseyeBlues") + 1);
        PlayerPrefs.SetInt("BullseyeTC", PlayerPrefs.GetInt("BullseyeTC") + 1);

        //Destroys gameObject
        Destroy(this.gameObject);

    }

    //Added to red button to add points
    public void redScored()
    {

        Vibration.Vibrate(50);

        //Adds to score
        BullseyeScript.score += 20;

        //Increments red hits
        BullseyeScript.redHits += 1;

        //Adds to red hits
        PlayerPrefs.SetInt("BullseyeReds", PlayerPrefs.GetInt("BullseyeReds") + 1);
        PlayerPrefs.SetInt("BullseyeTC", PlayerPrefs.GetInt("BullseyeTC") + 1);

        //Destroys gameObject
        Destroy(this.gameObject);

    }

    //Added to yellow button to add points
    public void yellowScored()
    {

        Vibration.Vibrate(50);

        //Adds to score
        BullseyeScript.score += 40;

        //Increments yellow hits
        BullseyeScript.yellowHits += 1;

        //Adds to yellow hits
        PlayerPrefs.SetInt("BullseyeYellows", PlayerPrefs.GetInt("BullseyeYellows") + 1);
        PlayerPrefs.SetInt("BullseyeTC", PlayerPrefs.GetInt("BullseyeTC") + 1);

        //Destroys gameObject
        Destroy(this.gameObject);

    }

}
