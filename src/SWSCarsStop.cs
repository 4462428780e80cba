/*
 * Stops a spline-moving car for 5 seconds whenever a collider tagged Pick or traffic is inside its
 * trigger, then resumes it. Its tyres spin only while it moves. OnTriggerStay fires every physics
 * step, so the trigger flag lets only one wait coroutine run at a time.
 */
using System.Collections.Generic;
using System.Collections;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public class SWSCarsStop : MonoBehaviour
{
    splineMove move;
    public GameObject[] tyres;
    public float rotatator = 100f;
    bool isplayer;
    bool trigger;

    void Awake()
    {
        move = this.GetComponent<splineMove>();

    }
    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Pick") || other.CompareTag("traffic"))
        {
            move.Pause(0);
            Debug.Log("Collision enter occured");
            isplayer = true;
            if (!trigger)
            {
                trigger = true;
                StartCoroutine(waitforsec(5f));
            }
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Pick") || other.CompareTag("traffic"))
        {
            print(gameObject.name + "  " + other.tag);
            move.Pause(0);
            isplayer = true;
            if (!trigger)
            {
                trigger = true;
                StartCoroutine(waitforsec(5f));
            }
            Debug.Log("Collision stay  occured");
        }
    }
    /// <summary>
    /// If the other collider is still inside after the wait, the next OnTriggerStay pauses the car
    /// again and starts another 5 second wait.
    /// </summary>
    IEnumerator waitforsec(float time)
    {
        yield return new WaitForSeconds(time);
        this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        if (isplayer)
        {
            move.Resume();
        }
        isplayer = false;
        trigger = false;
    }
    void FixedUpdate()
    {
        if (!isplayer)
        {
            for (int i = 0; i < tyres.Length; i++)
                tyres[i].transform.Rotate(rotatator * Time.deltaTime, 0, 0);
        }
    }
}
