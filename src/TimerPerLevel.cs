/*
 * Counts down a level time of 200 to 600 seconds, 100 more per level above 1, shown as MM:SS. At
 * zero it writes LevelFail for the GameOver scene to read and loads that scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class TimerPerLevel : MonoBehaviour
{

    private float TimerForMinutes;
    private float TimerForSeconds;
    private float time;
    public Text TimerMinutesText;
    private int LevelID;
    void Start()
    {
        LevelID = PlayerPrefs.GetInt("LevelID");
        // A LevelID outside 1 to 5 leaves time at 0, so the first Update fails the level.
        if (LevelID == 1)
        {
            time=200f;
        }
        if (LevelID == 2)
        {
            time = 300f;
        }
        if (LevelID == 3)
        {
            time = 400f;
        }
        if (LevelID == 4)
        {
            time = 500f;
        }
        if (LevelID == 5)
        {
            time = 600f;
        }
    }


    void Update()
    {

        if (time > 0.4f)
        {
            time -= Time.deltaTime;
            // For example, 125.7 seconds shows as 02:05.
            TimerForMinutes = Mathf.Floor(time / 60);
            TimerForSeconds = Mathf.Floor(time % 60);
            TimerMinutesText.text = TimerForMinutes.ToString("00") + ":" + TimerForSeconds.ToString("00");

        }
        else if (time < 0.5)
            GameOver();
    }
    public void GameOver()
    {
        PlayerPrefs.SetString("GameOver", "LevelFail");
        Application.LoadLevel("GameOver");
    }
}
