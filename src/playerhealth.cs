/*
 * Tracks hits on the player. Each playerhit call counts one hit, whatever the damage, and shortens
 * a health bar. The fifth hit plays a clip, records LevelFail, shows the explosion, freezes the
 * rigidbody and loads GameOver two seconds later.
 */
using UnityEngine;
using System.Collections;

public class playerhealth : MonoBehaviour
{

    public GameObject expolision;
    public GameObject Slider;
    public int playerhitcount=0;
    
    AudioSource audio;


    public AudioClip AC;
	// Use this for initialization
	void Start ()
    {
        audio = GetComponent<AudioSource>();
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void playerhit(float damage)
    {
        playerhitcount++;
        print("player take damage " + damage);

        // Shrinks the bar's x scale by 0.2, clamped to 0..1; from a full scale of 1, five hits go
        // 0.8, 0.6, 0.4, 0.2, 0.
        Slider.transform.localScale = new Vector3(Mathf.Clamp01(Slider.transform.localScale.x - 0.2f),
                                                                Slider.transform.localScale.y, Slider.transform.localScale.z);

        // The equality check fires the death sequence only once; later hits still count but skip
        // it.
        if (playerhitcount == 5)
        {
            print("player dead");
            audio.PlayOneShot(AC);
            PlayerPrefs.SetString("GameOver", "LevelFail");
            StartCoroutine(gameover(2f));
            expolision.SetActive(true);
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
           
        }
    }

    IEnumerator gameover(float wait)
    {
        yield return new WaitForSeconds(wait);
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameOver");
       
    }
}
