/*
 * Spawns bullets from a shooting point while the fire flag is set, and aims them at listed enemies
 * when an enemy-tagged trigger is in range. Fire and StopFire toggle the flag that Update reads
 * each frame, and OnTriggerEnter and OnTriggerExit toggle enemycheck. While enemycheck is set,
 * Update calls busted when GameManager.enemyDead is zero or less; otherwise it clears enemycheck
 * and decrements that counter.
 */
using UnityEngine;

public class BulletFireScript : MonoBehaviour {

    [System.Serializable]
    public class EnemyObject
    {
        public Transform enemy;
        public float dist;
    }

    /// <summary>
    /// Candidate targets: entries with a null enemy are skipped, and dist is recomputed on each
    /// busted pass.
    /// </summary>
    public EnemyObject[] eo;
    public float  nearesttarget;
    public Transform bulletShootingPoint;
    public GameObject bullet;
    public float speed =250f;
    private bool buttonPressed;
    private bool triggerExit;
    public AudioClip AC;
    private AudioSource audio;
    public GameObject test;
    public bool enemycheck;

    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
        buttonPressed = false;
        enemycheck =false;
        nearesttarget = 1000f;
    }

    // Update is called once per frame
    void Update()
    {
        if(enemycheck)
        {
            if(GameManager.enemyDead<=0)
            {
               busted();
            }
            else
            {
               enemycheck=false;
               GameManager.enemyDead--;
            }
        }
        else if(buttonPressed)
        {
            audio.PlayOneShot(AC);
            GameObject clone = (GameObject)Instantiate(bullet, bulletShootingPoint.position, bulletShootingPoint.rotation);
            Rigidbody rb = clone.GetComponent<Rigidbody>();
            // Sets a velocity of speed along the clone's local forward axis, so it flies where the
            // shooting point faces; a bullet spawns every frame until StopFire.
            rb.velocity = clone.transform.TransformDirection(new Vector3(0, 0, speed));
        }
    }

    public void Fire()
    {
        buttonPressed = true;
    }

    public void StopFire()
    {      
        buttonPressed = false;
    }

    public void busted()
    {    
        if (buttonPressed)
        {  
          nearesttarget = 1000f;
          for (int x=0; x<eo.Length; x++) 
          {
            if (eo[x].enemy != null)
              {
                eo[x].dist = Vector3.Distance(eo[x].enemy.position, transform.position);	
                // nearesttarget starts at 1000 on each pass, so a shot fires at each enemy closer
                // than the ones before it in the list.
                if(eo[x].dist < nearesttarget)
                {
                    print ("enemy  :" +x + "  " + eo[x].dist);
                    nearesttarget = eo[x].dist;
                    audio.PlayOneShot(AC);
                    GameObject clone = (GameObject)Instantiate(bullet, bulletShootingPoint.position, bulletShootingPoint.rotation);
                    Rigidbody rb = clone.GetComponent<Rigidbody>();
                    // Turning the clone toward the enemy before setting its velocity makes its
                    // local forward axis point at that enemy.
                    clone.transform.LookAt(eo[x].enemy);
                    rb.velocity = clone.transform.TransformDirection(new Vector3(0, 0, speed));
                }
              }
            }
        }
        
    }

    void OnTriggerEnter (Collider col)
    {
        if(col.CompareTag("enemy"))
        {
            enemycheck=true;
            print("into tag");
        }
        
    }

    void OnTriggerExit (Collider col)
    {
        if(col.CompareTag("enemy"))
        {
            // Any enemy-tagged exit clears the flag, even if another enemy is still inside.
            enemycheck=false;
        }  
    }

}
