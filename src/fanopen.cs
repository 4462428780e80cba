/*
 * Plays one-second animation pulses: forwardanim sets the Animator bool "close" and driveanim sets
 * "open". Each schedules Reset after one second to clear both, so Reset needs one of them to have
 * fetched the Animator first.
 */
using UnityEngine;

public class fanopen : MonoBehaviour
{
    Animator bikefan;
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void forwardanim()
    {
        Debug.Log("forward animation clicked");
        bikefan = GetComponent<Animator>();
        Invoke("Reset", 1f);        

        bikefan.SetBool("close",true);
    }
    public void driveanim()
    {
        bikefan = GetComponent<Animator>();
        Invoke("Reset", 1f);

        bikefan.SetBool("open", true);

    }

    public void Reset()
    {
        
        bikefan.SetBool("open", false);
        bikefan.SetBool("close", false);
    }
}
