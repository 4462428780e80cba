/*
 * Drives the main menu. Awake preloads the banner and two interstitials unless the remove-ads flag
 * is 1, and Start seeds default PlayerPrefs that later scenes read. The remove-ads purchase
 * arrives through a static IAP event, subscribed only while this object is enabled. Escape opens
 * an exit dialog only while the mode-selection panel is closed. The side buttons store "police" or
 * "gangster" in Selection, which the level, lock and reward scripts all branch on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject exitDialog, ModeSelection, removeAds;
    public bool exitdialog;

    void Awake()
    {
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
        {
            MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.centerBottom);
            MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
            MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        }
    }

    public void OnSuccess(string Skuid)
    {
        if (Skuid == "garletor.removeads")
        {
            removeAds.SetActive(false);
            PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
            // Save writes the flag at once, so the purchase is kept even if the app closes before
            // PlayerPrefs would otherwise be written.
            PlayerPrefs.Save();
            MoPubAds.destroyBanner();
        }
    }

    public void OnEnable()
    {
        // The event is static, so unsubscribing in OnDisable keeps it from calling into a disabled
        // or destroyed menu.
        IAPPlugin.onPurchaseSuccessfullEvent += OnSuccess;
    }

    public void OnDisable()
    {
        IAPPlugin.onPurchaseSuccessfullEvent -= OnSuccess;
    }

    // Use this for initialization
    void Start()
    {
        // A missing Selection reads back as empty, which makes police the default side.
        if (PlayerPrefs.GetString("Selection", string.Empty).Equals(string.Empty))
        {
            PlayerPrefs.SetString("Selection", "police");
        }
        if (VehicleSelection.modebool)
        {
            ModeSelection.SetActive(true);
        }
        else
        {
            ModeSelection.SetActive(false);
        }

        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
        {
            MoPubAds.showBanner();
        }
        exitDialog.SetActive(false);
        exitdialog = true;
        GoogleAnalyticsV4.getInstance().LogScreen("MainMenu");
        // Each unlock counter starts at 1 so level 1 is playable for every vehicle. A counter
        // already above 0 is left alone.
        if (PlayerPrefs.GetInt("Unlockedpolicebike") == 0)
        {
            PlayerPrefs.SetInt("Unlockedpolicebike", 1);
        }
        if (PlayerPrefs.GetInt("Unlockedpolicecar") == 0)
        {
            PlayerPrefs.SetInt("Unlockedpolicecar", 1);
        }
        if (PlayerPrefs.GetInt("Unlockedgangsterbike") == 0)
        {
            PlayerPrefs.SetInt("Unlockedgangsterbike", 1);
        }
        if (PlayerPrefs.GetInt("Unlockedgangstercar") == 0)
        {
            PlayerPrefs.SetInt("Unlockedgangstercar", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 1)
        {
            if (removeAds.activeSelf)
            {
                removeAds.SetActive(false);
            }
        }
        // exitdialog is false while the mode-selection panel is open (set in OnPlayClicked,
        // restored in onbackpressed), so Escape does not open the exit dialog over it.
        if (Input.GetKeyUp(KeyCode.Escape) && exitdialog)
        {
            if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 0)
            {
                MoPubAds.showAd(MoPubAds._interstitialOnStartId);
            }
            exitDialog.SetActive(true);
        }
    }

    #region Buttons
    public void OnRemoveAds()
    {
    }

    public void OnRestore()
    {
    }

    public void OnPlayClicked()
    {
        exitdialog = false;
        ModeSelection.SetActive(true);
    }

    public void OnMoreApps()
    {
        AGameUtils.moreAppsLink();
        Debug.Log("behind ");
    }

    public void OnYes()
    {
        Application.Quit();
    }

    public void OnNo()
    {
        exitDialog.SetActive(false);
    }
    public void onbackpressed()
    {
        exitdialog = true;
        ModeSelection.SetActive(false);
    }
    #endregion

    public void GangsterSelection()
    {
        Debug.Log("gangster selection");
        PlayerPrefs.SetString("Selection", "gangster");
    }


    public void PoliceSelection()
    {
        Debug.Log("police selection");
        PlayerPrefs.SetString("Selection", "police");
    }

    public void modeselection()
    {
        SceneManager.LoadScene("VehicleSelection");
    }
}
