// Stand-in for Unity's Standard Assets: the car controller that drives its Rigidbody, and the car's
// audio (silent).
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public float topSpeed = 30f, reverseSpeed = 10f, turnRate = 60f;

        /// <summary>accel drives forward, footbrake (as a negative value) backward, handbrake
        /// holds the car; steering turns it in proportion to its speed.</summary>
        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            float speed = Mathf.Clamp01(accel) * topSpeed + Mathf.Clamp(footbrake, -1f, 0f) * reverseSpeed;
            speed *= 1f - Mathf.Clamp01(handbrake);
            transform.Rotate(0, Mathf.Clamp(steering, -1f, 1f) * turnRate * Time.deltaTime * speed / topSpeed, 0);
            GetComponent<Rigidbody>().velocity = transform.forward * speed;
        }
    }

    public class CarAudio : MonoBehaviour { }
}
