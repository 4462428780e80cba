/*
 * Lets the player pick a level for the chosen vehicle and loads gameplay only if that level is
 * unlocked. Start defaults LevelID to 1. It also enables the child under the first Canvas child
 * that matches the side and vehicle id: police 1 and 2, gangster 3 and 4, child indexes 0 to 3.
 * SelectLevel stores the level number taken from the pressed button's name. OnSelect compares it
 * with the matching unlock counter, then either shows the locked panel or starts an async load of
 * GamePlay with a progress bar.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    private AsyncOperation async;
    public GameObject locked;
    public GameObject loadingimage,loadingBar;
    private int last_level;

    void Awake()
    {
        print("Gangster Id:" + PlayerPrefs.GetInt("GangsterId"));
    }
    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing key, so a fresh install starts on level 1.
        if (PlayerPrefs.GetInt("LevelID") == 0)
        {
            PlayerPrefs.SetInt("LevelID", 1);
        }
        if (PlayerPrefs.GetString("Selection").Contains("police"))
        {
            if (PlayerPrefs.GetInt("PoliceId") == 1)
            {
                GameObject.Find("Canvas").transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("PoliceId") == 2)
            {
                GameObject.Find("Canvas").transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {
            if (PlayerPrefs.GetInt("GangsterId") == 3)
            {
                GameObject.Find("Canvas").transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("GangsterId") == 4)
            {
                GameObject.Find("Canvas").transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
            }
        }

        GoogleAnalyticsV4.getInstance().LogScreen("LevelSelection");
    }


    void SetDefaultLevel()
    {

    }
    public void SelectLevel(Button button)
    {
        // Button names must be plain integers such as "3", because int.Parse throws on any other
        // name.
        PlayerPrefs.SetInt("LevelID", int.Parse(button.name));
        for (int i = 0; i < 5; i++)
        {
            if (i == int.Parse(button.name) - 1)
            {
                continue;
            }
        }
    }


    #region Buttons

    public void okBtnClicked()
    {
        locked.SetActive(false);
    }
    public void OnBack()
    {
        Application.LoadLevel("VehicleSelection");
    }

    public void OnSelect()
    {
        // If Selection or the stored id matches none of the four cases, the press does nothing.
        if (PlayerPrefs.GetString("Selection").Contains("police"))
        {
            if (PlayerPrefs.GetInt("PoliceId") == 1)
            {
                // A counter of N means levels 1 through N are playable. With Unlockedpolicebike 2,
                // LevelID 2 loads and LevelID 3 shows the locked panel.
                if ((PlayerPrefs.GetInt("LevelID")) <= PlayerPrefs.GetInt("Unlockedpolicebike"))
                {
                    loadingimage.SetActive(true);                   
                    StartCoroutine(LoadScene());
                }
                else
                {
                    locked.SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("PoliceId") == 2)
            {
                if ((PlayerPrefs.GetInt("LevelID")) <= PlayerPrefs.GetInt("Unlockedpolicecar"))
                {

                    loadingimage.SetActive(true);
                    StartCoroutine(LoadScene());
                }
                else
                {
                    locked.SetActive(true);
                }
            }
        }
        else if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {
            if (PlayerPrefs.GetInt("GangsterId") == 3)
            {
                if ((PlayerPrefs.GetInt("LevelID")) <= PlayerPrefs.GetInt("Unlockedgangsterbike"))
                {

                    loadingimage.SetActive(true);
                    StartCoroutine(LoadScene());
                }
                else
                {
                    locked.SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("GangsterId") == 4)
            {
                if ((PlayerPrefs.GetInt("LevelID")) <= PlayerPrefs.GetInt("Unlockedgangstercar"))
                {

                    loadingimage.SetActive(true);
                    StartCoroutine(LoadScene());
                }
                else
                {
                    locked.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Each frame it copies the load progress into the bar's fill until the operation reports done.
    /// </summary>
    IEnumerator LoadScene()
    {
        async=SceneManager.LoadSceneAsync("GamePlay");
        while (!async.isDone)
        {
            if (loadingBar)
            {
                loadingBar.GetComponent<Image>().fillAmount = async.progress;
            }

            yield return null;
        }
    }
    #endregion

}
