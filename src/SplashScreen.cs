/*
 * Waits two seconds after the scene starts, then loads the MainMenu scene, using a coroutine
 * started once from Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class SplashScreen : MonoBehaviour
{

    void Start()
    {
        StartCoroutine(delay(2f));
    }

    void Update()
    {
       
    }

    IEnumerator delay(float time)
    {
        // WaitForSeconds counts scaled time, so a Time.timeScale of zero delays the load
        // indefinitely.
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("MainMenu");
    }
}
