/*
 * Shows or hides the lock overlays on the level buttons for the current side and vehicle after
 * every frame's updates. Because it runs each frame, an unlock made during the scene, such as a
 * rewarded video reward, appears at once. Only the array that matches Selection and the id is
 * changed.
 */
using UnityEngine;

public class LockHandler : MonoBehaviour
{
    public GameObject[] PolicebikeLocks, PolicecarLocks, gangsterbikeLocks, gangstercarLocks,Car_Locks;
    /// <summary>
    /// Reads PlayerPrefs every frame. Every element of the chosen array is dereferenced, so none
    /// may be null.
    /// </summary>
    void LateUpdate()
    {
        if (PlayerPrefs.GetString("Selection").Contains("police"))
        {
            if (PlayerPrefs.GetInt("PoliceId") == 1)
            {
                for (int l = 0; l < PolicebikeLocks.Length; l++)
                {
                    // Overlay index l starts at 0 while levels start at 1. With Unlockedpolicebike
                    // 2, overlays 0 and 1 hide (levels 1 and 2) and overlays 2 onward show.
                    if (l >= PlayerPrefs.GetInt("Unlockedpolicebike"))
                    {
                        PolicebikeLocks[l].SetActive(true);
                    }
                    else
                    {
                        PolicebikeLocks[l].SetActive(false);
                    }
                }
            }
            else if (PlayerPrefs.GetInt("PoliceId") == 2)
            {
                for (int l = 0; l < PolicecarLocks.Length; l++)
                {
                    if (l >= PlayerPrefs.GetInt("Unlockedpolicecar"))
                    {
                        PolicecarLocks[l].SetActive(true);
                    }
                    else
                    {
                        PolicecarLocks[l].SetActive(false);
                    }
                }
            }

        }

        else if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {
            if (PlayerPrefs.GetInt("GangsterId") == 3)
            {
                for (int l = 0; l < gangsterbikeLocks.Length; l++)
                {
                    if (l >= PlayerPrefs.GetInt("Unlockedgangsterbike"))
                    {
                        gangsterbikeLocks[l].SetActive(true);
                    }
                    else
                    {
                        gangsterbikeLocks[l].SetActive(false);
                    }
                }
            }
            else if (PlayerPrefs.GetInt("GangsterId") == 4)
            {
                for (int l = 0; l < gangstercarLocks.Length; l++)
                {
                    if (l >= PlayerPrefs.GetInt("Unlockedgangstercar"))
                    {
                        gangstercarLocks[l].SetActive(true);
                    }
                    else
                    {
                        gangstercarLocks[l].SetActive(false);
                    }
                }
            }
        }
    }
}
