/*
 * Switches a car between driving and flying, using the same parity toggle and ground-distance
 * button logic as roadtofly but with the car's own components. Fly raises mass to 5000, adds drag,
 * disables CarController and CarAudio, enables the capsule collider and HelicopterController, and
 * hands the main camera from VehicleCameraController to CarCamera. Drive restores mass 1000, zero
 * drag and the driving setup. Police uses Canvas child 3/0 and gangster child 2/0 for the driving
 * controls, and child 1 is shown while flying.
 */
using UnityEngine;
using System.Collections;
using EVP;
using UnityStandardAssets.Vehicles.Car;

public class roadtoflycar : MonoBehaviour
{
    public static bool flymood = false;
    public int i;
    public GameObject flybutton;
    public GameObject drivebutton;
    public bool moodcheck;
    public GameObject surface;
	
    void FixedUpdate()
    {
        RaycastHit hit;
        // No hit leaves both buttons as they were; a hit under 5 units shows drive while flying
        // and fly while driving.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit))
        {
            if (hit.distance < 5)
            {
                if (moodcheck == true)
                {
                    drivebutton.SetActive(true);
                    flybutton.SetActive(false);
                }
                else
                {
                    drivebutton.SetActive(false);
                    flybutton.SetActive(true);
                }
            }
            else
            {
                drivebutton.SetActive(false);
                flybutton.SetActive(false);
            }
        }
    }
    public void changebikemood()
    {
         i = i + 1;
        

        

        // Odd counts fly and even counts drive: the first call (i = 1) flies, the second (i = 2)
        // drives.
        if ((i % 2) != 0)
        {
            flymood = true;
            StartCoroutine(Fly(0.5f));

        }
        else
        {
            // Only the drive path clears isKinematic before switching back.
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            flymood = false;
            StartCoroutine(Drive(0.5f));
        }
    }

    IEnumerator Fly(float wait)
    {
        // Set before the wait, so FixedUpdate swaps to the drive button at once while the physics
        // change after the delay.
        moodcheck = true;
        yield return new WaitForSeconds(wait);
        
        // Flight uses a heavier body, and Drive sets it to 1000, so any other mass set in the
        // inspector is overwritten after the first toggle.
        gameObject.GetComponent<Rigidbody>().mass = 5000;
        gameObject.GetComponent<Rigidbody>().angularDrag = 4;
        gameObject.GetComponent<Rigidbody>().drag = 1;
        gameObject.GetComponent<CarController>().enabled = false;
        gameObject.GetComponent<CarAudio>().enabled = false;
        gameObject.GetComponent<CapsuleCollider>().enabled = true;
        gameObject.GetComponent<HelicopterController>().enabled = true;
        // Camera.main needs a camera tagged MainCamera that carries both camera components; only
        // one is left enabled.
        Camera.main.GetComponent<CarCamera>().enabled = true;
        Camera.main.GetComponent<VehicleCameraController>().enabled = false;

        if (PlayerPrefs.GetString("Selection").Contains("police"))
        {
            GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(true);
            GameObject.Find("Canvas").transform.GetChild(3).GetChild(0).gameObject.SetActive(false);

        }
        else if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {
            GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(true);
            GameObject.Find("Canvas").transform.GetChild(2).GetChild(0).gameObject.SetActive(false);

       
        }

    }

    IEnumerator Drive(float wait)
    {
        moodcheck = false;
        yield return new WaitForSeconds(wait);
        // Zero drag and angular drag undo the flight damping of 1 and 4.
        gameObject.GetComponent<Rigidbody>().mass = 1000;
        gameObject.GetComponent<Rigidbody>().angularDrag = 0;
        gameObject.GetComponent<Rigidbody>().drag = 0;
        gameObject.GetComponent<CarController>().enabled = true;
        gameObject.GetComponent<CarAudio>().enabled = true;
        gameObject.GetComponent<CapsuleCollider>().enabled = false;
        gameObject.GetComponent<HelicopterController>().enabled = false;
        Camera.main.GetComponent<CarCamera>().enabled = false;
        Camera.main.GetComponent<VehicleCameraController>().enabled = true;
        if (PlayerPrefs.GetString("Selection").Contains("police"))
        {
            GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.GetChild(3).GetChild(0).gameObject.SetActive(true);
           
        }
        else if (PlayerPrefs.GetString("Selection").Contains("gangster"))
        {
            GameObject.Find("Canvas").transform.GetChild(1).gameObject.SetActive(false);
            GameObject.Find("Canvas").transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
          
        }
    }

    IEnumerator drivetoflyinterval(float wait)
    {
        yield return new WaitForSeconds(wait);
    }
}
