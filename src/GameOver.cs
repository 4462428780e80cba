/*
 * Runs the end-of-level screen. On start it shows ads unless the remove-ads flag is set, then
 * reads the "GameOver" result string from PlayerPrefs to pick the complete or fail dialog. A
 * completed level raises the unlock counter for the current side and vehicle, chosen by
 * "Selection" plus "PoliceId" or "GangsterId", and counts completions toward the rate-us prompt.
 * The buttons then return to the menu, advance LevelID, or reload gameplay through a coroutine
 * that drives a fill bar.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    private AsyncOperation async;
    public GameObject rateUsDialog, levelCompleteDialogue, levelFailDialogue, NextButton, removeAds, loadingimage, loadingBar;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            MoPubAds.showBanner();
        }
        GameStatus();
        GoogleAnalyticsV4.getInstance().LogScreen("GameOver");
    }

    public void onRemoveAd()
    {
    }

    /// <summary>
    /// Checked every frame so a remove-ads purchase recorded elsewhere hides the button here
    /// without reloading the scene.
    /// </summary>
    void Update()
    {
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 1)
        {
            if (removeAds.activeSelf)
            {
                removeAds.SetActive(false);
            }
        }
    }

    void GameStatus()
    {
        if (PlayerPrefs.GetString("GameOver").Contains("Time'sUp"))
        {
        }
        else if (PlayerPrefs.GetString("GameOver").Contains("LevelComplete"))
        {

            if (PlayerPrefs.GetString("Selection").Contains("police"))
            {
                if (PlayerPrefs.GetInt("PoliceId") == 1)
                {
                    // The counter advances only when the finished level is the highest unlocked
                    // one. With Unlockedpolicebike 3, finishing level 3 stores 4, while replaying
                    // level 2 leaves it at 3. The three other counters below follow the same rule.
                    if (PlayerPrefs.GetInt("Unlockedpolicebike") == PlayerPrefs.GetInt("LevelID"))
                    {
                        PlayerPrefs.SetInt("Unlockedpolicebike", PlayerPrefs.GetInt("LevelID") + 1);
                    }
                }
                else if (PlayerPrefs.GetInt("PoliceId") == 2)
                {
                    if (PlayerPrefs.GetInt("Unlockedpolicecar") == PlayerPrefs.GetInt("LevelID"))
                    {
                        PlayerPrefs.SetInt("Unlockedpolicecar", PlayerPrefs.GetInt("LevelID") + 1);
                    }
                }
            }
            else if (PlayerPrefs.GetString("Selection").Contains("gangster"))
            {
                if (PlayerPrefs.GetInt("GangsterId") == 3)
                {
                    if (PlayerPrefs.GetInt("Unlockedgangsterbike") == PlayerPrefs.GetInt("LevelID"))
                    {
                        PlayerPrefs.SetInt("Unlockedgangsterbike", PlayerPrefs.GetInt("LevelID") + 1);
                    }
                }
                else if (PlayerPrefs.GetInt("GangsterId") == 4)
                {
                    if (PlayerPrefs.GetInt("Unlockedgangstercar") == PlayerPrefs.GetInt("LevelID"))
                    {
                        PlayerPrefs.SetInt("Unlockedgangstercar", PlayerPrefs.GetInt("LevelID") + 1);
                    }
                }
            }

            levelCompleteDialogue.SetActive(true);
            // CallRU counts completions. When it reaches 3, CallRateUs runs, which resets it to 0
            // only if the player has not rated yet. Otherwise it keeps rising past 3 and the
            // prompt never comes back.
            if (PlayerPrefs.GetInt("CallRU") == 0)
            {
                PlayerPrefs.SetInt("CallRU", 1);
            }
            else
            {
                PlayerPrefs.SetInt("CallRU", PlayerPrefs.GetInt("CallRU") + 1);
            }
            if (PlayerPrefs.GetInt("CallRU") == 3)
            {
                CallRateUs();
            }
            // Level 5 is the highest LevelID that TimerPerLevel gives a time to, so no Next button
            // is offered after it.
            if (PlayerPrefs.GetInt("LevelID") == 5)
            {
                NextButton.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetString("GameOver").Contains("LevelFail"))
        {
            levelFailDialogue.SetActive(true);
        }
    }

    #region Buttons
    public void OnHome()
    {
        Application.LoadLevel("MainMenu");
    }

    public void OnRestart()
    {
        GameObject.Find("bg").transform.GetChild(0).GetComponent<AudioSource>().enabled=false;
        GameObject.Find("bg").transform.GetChild(1).GetComponent<AudioSource>().enabled=false;
        // Static fields survive scene loads, so the counter is cleared here before gameplay
        // reloads.
        enemyhealth.deadenemycount = 0;
        loadingimage.SetActive(true);
        StartCoroutine(LoadScene());
    }

    public void OnNext()
    {
        PlayerPrefs.SetInt("LevelID", PlayerPrefs.GetInt("LevelID") + 1);
        // Loads the scene one build index below this one, so it depends on build order rather than
        // a scene name.
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    public void OnFeedback()
    {
    }


    public void OnReview()
    {
        PlayerPrefs.SetInt("RateUs", 1);
        rateUsDialog.SetActive(false);
        AGameUtils.rateUsLink();
    }

    public void OnCross()
    {
        rateUsDialog.SetActive(false);
    }
    #endregion

    void CallRateUs()
    {
        // OnReview sets RateUs to 1, so once the player chooses to review, this dialog is not
        // shown again.
        if (PlayerPrefs.GetInt("RateUs") == 0)
        {
            rateUsDialog.SetActive(true);
            PlayerPrefs.SetInt("CallRU", 0);
        }
    }
    IEnumerator LoadScene()
    {
        async=SceneManager.LoadSceneAsync("GamePlay");
        while (!async.isDone)
        {
            // The bar's fill follows the load progress each frame until the operation is done. The
            // check skips the bar when none is assigned.
            if (loadingBar)
            {
                loadingBar.GetComponent<Image>().fillAmount = async.progress;
            }

            yield return null;
        }
    }
}
