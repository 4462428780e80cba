/*
 * Sets up and requests one rewarded video when the scene starts, keeping the show button hidden
 * until an ad is reported available. A display listener receives state strings, and only
 * "available" and "incentivized_result_complete" run game logic. A completed view grants one more
 * unlocked level to the side and vehicle chosen by Selection and the id prefs, and LockHandler
 * then shows the change.
 */
using UnityEngine;
using Heyzap;
using System;

public class RewardedVideoManager : MonoBehaviour
{
    public GameObject ShowVideoButton;
    public LockHandler menuManger;

    void Start()
    {
        Debug.Log("Rewarded video test start called");
        ShowVideoButton.SetActive(false);
        InitalizeVideo();
        LoadVideo();
    }

    public void InitalizeVideo()
    {
        MoPubAds.initializeRewardVideo(MoPubAds._HeyZappVideoRewardId);
        HeyzapAds.ShowDebugLogs();
        // Each state is compared separately with Equals, so any state string not listed here is
        // ignored.
        HZIncentivizedAd.SetDisplayListener((adState, adTag) =>
        {
            if (adState.Equals("show"))
            {
                Debug.Log("*** Unity ***  Heyzap Showed *** ");
            }
            if (adState.Equals("hide"))
            {
                Debug.Log("*** Unity ***  Heyzap Hide *** ");
            }
            if (adState.Equals("failed"))
            {
                Debug.Log("*** Unity ***  Heyzap Fail to Show *** ");
            }
            if (adState.Equals("available"))
            {
                Debug.Log("*** Unity ***  Heyzap Ad Available *** ");
                onLoaded();
            }
            if (adState.Equals("fetch_failed"))
            {
                Debug.Log("*** Unity ***  Heyzap Ad Fetching Failed *** ");
            }
            if (adState.Equals("audio_starting"))
            {
                Debug.Log("*** Unity ***  Heyzap Audio Starting *** ");
            }
            if (adState.Equals("audio_finished"))
            {
                Debug.Log("*** Unity ***  Heyzap Audio Finished *** ");
            }
            if (adState.Equals("incentivized_result_complete"))
            {
                Debug.Log("*** Unity ***  Heyzap Incentivised Result Complete  *** ");
                onComplete();
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                Debug.Log("*** Unity ***  Heyzap Incentivised Result In-Complete  *** ");
            }
        });
    }


    public void LoadVideo()
    {
        Debug.Log("Load Rewarded video called");
        MoPubAds.requestRewardVideo(MoPubAds._HeyZappVideoRewardId);
    }

    public void ShowVideo()
    {
        Debug.Log("Show Video called");
        MoPubAds.showRewardVideo(MoPubAds._HeyZappVideoRewardId);
    }

    public void Fail()
    {
    }

    public void Failtoshow()
    {
    }

    public void onComplete()
    {
        // Raises the counter by 1 whatever its value, so Unlockedgangstercar 4 becomes 5. If
        // Selection or the id matches no case, nothing is granted.
        if (PlayerPrefs.GetString("Selection").Contains("police"))
        {
            if (PlayerPrefs.GetInt("PoliceId") == 1)
            {
                PlayerPrefs.SetInt("Unlockedpolicebike", PlayerPrefs.GetInt("Unlockedpolicebike") + 1);
            }
            else if (PlayerPrefs.GetInt("PoliceId") == 2)
            {
                PlayerPrefs.SetInt("Unlockedpolicecar", PlayerPrefs.GetInt("Unlockedpolicecar") + 1);
            }
        }
        else if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {
            if (PlayerPrefs.GetInt("GangsterId") == 3)
            {
                PlayerPrefs.SetInt("Unlockedgangsterbike", PlayerPrefs.GetInt("Unlockedgangsterbike") + 1);
            }
            else if (PlayerPrefs.GetInt("GangsterId") == 4)
            {
                PlayerPrefs.SetInt("Unlockedgangstercar", PlayerPrefs.GetInt("Unlockedgangstercar") + 1);
            }
        }
    }

    private void onLoaded()
    {
        Debug.Log("Rewarded video loaded");
        // The button appears only when the current LevelID is 5. On any other level an available
        // ad is not offered.
        if (PlayerPrefs.GetInt("LevelID") == 5)
        {
            ShowVideoButton.SetActive(true);
        }
    }
}
