/*
 * Handles an enemy's death and the level's win check. Any AddDamage call, whatever the amount,
 * marks the enemy dead and shows its explosion. Three seconds later, TriangleExplosion is enabled,
 * a static kill counter shared by all enemies rises and a clip plays. When the count equals
 * GameManager.Gangstercarnumber, LevelComplete is stored and the GameOver scene loads.
 */
using UnityEngine;
using System.Collections;

public class enemyhealth : MonoBehaviour
{
    public bool enemydead;
    public GameObject Explosion;
    bool co;
    AudioSource audio;
    public AudioClip AC;
    
	// Use this for initialization
	void Start ()
    {
        // Every enemy's Start sets the shared counter to zero, so kills count only from the
        // scene's start.
        deadenemycount = 0;
        audio = GetComponent<AudioSource>();
        
	}
	
	// Update is called once per frame
	void Update ()
    {
      

	}
    public static int deadenemycount=0;

    public void AddDamage(float damage)
    {
        enemydead = true;
        print("enemy take damage " + damage);
        Explosion.SetActive(true);

        // co ensures repeated hits start the delayed removal only once, so each enemy adds one
        // kill.
        if(!co)
        {
         StartCoroutine(disappearenemy(3f));
            co = true;
        }


    }
    IEnumerator disappearenemy(float wait)
    {
        yield return new WaitForSeconds(wait);
        
        gameObject.GetComponent<TriangleExplosion>().enabled = true;
        deadenemycount++;
        GameManager.enemyDead = 2;
        print("dead enemy "+deadenemycount);
        audio.PlayOneShot(AC);

      if(deadenemycount== GameManager.Gangstercarnumber)
        {
            PlayerPrefs.SetString("GameOver", "LevelComplete");
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameOver");
            

        }


    }

   
}
