/*
 * Pauses gameplay by stopping the object named Background Music and setting Time.timeScale to 0.
 * Each exit path puts timeScale back to 1, since the value is global and carries into the next
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseScript : MonoBehaviour
{

    public int test;
    public GameObject pausedialogue;
    public static bool pauseaudio = false;


    public void pauseclicked()
    {
        pauseaudio = true;
        GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
        pausedialogue.SetActive(true);
        Time.timeScale = 0;
    }

    public void Resume()
    {
        pauseaudio = false;
        GameObject.Find("Background Music").GetComponent<AudioSource>().Play();
        pausedialogue.SetActive(false);
        Time.timeScale = 1;
    }
    public void Restart()
    {
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
        // LoadScene completes on a later frame, so the lines below still run in this scene first.
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
        pauseaudio = false;
        GameObject.Find("Background Music").GetComponent<AudioSource>().Play();
    }
    public void Maimmenu()
    {
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            MoPubAds.showBanner();
        }
        SceneManager.LoadScene("MainMenu");
        Time.timeScale = 1;
    }
}
