using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A falling coin. Its speed is a random fraction of the canvas height per second, between 1/20 and
/// 1/3: on a 1920-tall canvas, 96 to 640 units a second.
/// </summary>
public class CoinController : MonoBehaviour
{

    //Creates private variables
    private float downSpeed;
    private GameObject canvas;

    //Runs at start
    void Start()
    {

        Application.targetFrameRate = 60;

        //Sets canvas to the canvas object in the scene
        canvas = GameObject.Find("Canvas");

        //Picks a random speed for the coin to fall
        downSpeed = Random.Range(-(canvas.GetComponent<RectTransform>().sizeDelta.y/20), -(canvas.GetComponent<RectTransform>().sizeDelta.y / 3));

    }

    //Runs once a frame
    void Update()
    {
        
        //Destroys coin if it goes off the scene
        if (this.gameObject.transform.position.y < -50)
        {
            // Removed only below -50, so the coin has left the bottom edge first.
            Destroy(this.gameObject);
            Debug.Log("Destroyed Coin");
        }

        //Adds a point and a coin and records it to player prefs
        if (EventSystem.current.currentSelectedGameObject == this.gameObject)
        {

            // A tapped coin becomes the event system's selected object, which is how a catch is
            // detected.
            Vibration.Vibrate(25);

            GrabEmScript.score += 1;
            GrabEmScript.coinCount += 1;
            PlayerPrefs.SetInt("GrabEmCC", PlayerPrefs.GetInt("GrabEmCC") + 1);
            Destroy(gameObject);

        }

        //Moves the coin
        transform.Translate(new Vector2(0, downSpeed) * Time.deltaTime);

    }
}
