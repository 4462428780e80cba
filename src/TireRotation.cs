using UnityEngine;

public class TireRotation : MonoBehaviour
{

    private float angleX;

    void Start()
    {
        angleX = transform.rotation.x;
    }

    // Update is called once per frame
    void Update()
    {
        angleX = angleX + 1;
        transform.Rotate(angleX, 0, 0);
    }
}
