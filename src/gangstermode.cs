/*
 * Ends a level when this object enters a trigger whose tag is one of six level tags: it stores
 * LevelComplete under the GameOver key and loads the GameOver scene one second later.
 */
using UnityEngine;
using System.Collections;

public class gangstermode : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Every branch does the same thing; another level's finish trigger needs its tag added here,
    /// and any other trigger does nothing.
    /// </summary>
    void OnTriggerEnter(Collider enemy)
    {
        if (enemy.gameObject.tag == "levelsixteen")
        {
            PlayerPrefs.SetString("GameOver", "LevelComplete");
            StartCoroutine(GameOver(1f));
        }
        else if (enemy.gameObject.tag == "levelseventeen")
        {
            PlayerPrefs.SetString("GameOver", "LevelComplete");
            StartCoroutine(GameOver(1f));
        }
        else if (enemy.gameObject.tag == "leveleighteen")
        {
            PlayerPrefs.SetString("GameOver", "LevelComplete");
            StartCoroutine(GameOver(1f));
        }
        else if (enemy.gameObject.tag == "gblevelone")
        {
            PlayerPrefs.SetString("GameOver", "LevelComplete");
            StartCoroutine(GameOver(1f));
        }
        else if (enemy.gameObject.tag == "gbleveltwo")
        {
            PlayerPrefs.SetString("GameOver", "LevelComplete");
           StartCoroutine(GameOver(1f));
        }
        else if (enemy.gameObject.tag=="gblevelthree")
        {
            PlayerPrefs.SetString("GameOver", "LevelComplete");
            StartCoroutine(GameOver(1f));
        }
    }  
    /// <summary>
    /// The coroutine stops with this component's object, so disabling or destroying it within that
    /// second cancels the scene load.
    /// </summary>
    IEnumerator GameOver(float wait)
    {
        yield return new WaitForSeconds(wait);
       UnityEngine.SceneManagement.SceneManager.LoadScene("GameOver");
    }
}
