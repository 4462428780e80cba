/*
 * Makes an enemy shoot at the player's vehicle. Start finds the target in GameManager.vehicles
 * using the 1-based id in VehicleSelection.vehicle. Each frame, a bullet is spawned and launched
 * at the target when it is within 50 units, the enemy's enemyhealth is not dead and the two-second
 * reload gate is open.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;

public class enemyfire : MonoBehaviour
{
    public Transform player;
    public float playerdist;
    public enemyhealth enemyHealth;
    public Transform enemyShootingPoint; 
    public GameObject bullet;
    public float speed = 250.0f;
    public GameManager GM;
    bool playercheck=true;
    
	// Use this for initialization
	void Start ()
    {
        player = GM.vehicles[VehicleSelection.vehicle - 1];
        Debug.Log("Player Id :" + player);
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        fireonplayer();
	
	}

    public void fireonplayer()
    {
        playerdist = Vector3.Distance(player.position, transform.position);

        if (playerdist < 50f&&playercheck==true && enemyHealth.enemydead==false)
        {
            // Closing the gate here, with the coroutine reopening it after two seconds, limits
            // fire to one bullet every two seconds.
            playercheck = false;
            GameObject clone = Instantiate(bullet, enemyShootingPoint.position, enemyShootingPoint.rotation) as GameObject;
            Rigidbody cloneRigidBody = clone.GetComponent<Rigidbody>();
            clone.transform.LookAt(player);

            // After LookAt, local +Z points at the player, so this gives a world velocity of speed
            // units per second (250 by default) toward it.
            cloneRigidBody.velocity = clone.transform.TransformDirection(new Vector3(0, 0, speed));

            StartCoroutine(firedelay(2));

        }

       
    }

    IEnumerator firedelay(float wait)
    {
        yield return new WaitForSeconds(wait);
        playercheck = true;
    }


} 
