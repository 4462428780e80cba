/*
 * Spins the object about its local X axis by one degree per frame, relative to its starting
 * rotation.
 */
using UnityEngine;

public class TireRotation : MonoBehaviour
{

    private float angleX;
    private Quaternion rest;

    void Start()
    {
        rest = transform.localRotation;
    }

    // Update is called once per frame
    void Update()
    {
        angleX = angleX + 1;
        transform.localRotation = rest * Quaternion.Euler(angleX, 0, 0);
    }
}
