/*
 * Turns button states, set through the public methods, into steering and throttle values that ramp
 * over time, and sends them to the CarController on every physics step. Each FixedUpdate moves v
 * and h by 0.1 toward the held direction, or back toward zero when released. Small throttle values
 * are zeroed before being passed on. The handbrake value is passed through unchanged.
 */
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof (CarController))]
    public class CarUserControl : MonoBehaviour
    {
        private CarController m_Car; // the car controller we want to use
        private bool accelerate = false;
        private bool reverse = false;
        private bool left = false;
        private bool right = false;
        private float v = 0f;
        private float v2 = 0f;
        private float hb;
        private float h = 0;
        private bool check;
        private void Awake()
        {
            // get the car controller
            m_Car = GetComponent<CarController>();
        }

        private void FixedUpdate()
        {
            if (accelerate == true) {
                // The clamp floor of 0 means pressing accelerate while v is -0.5 jumps v straight
                // to 0 in one step.
                v = Mathf.Clamp(v + 0.1f, 0, 1f);
            } else if (accelerate == false && v > 0) {
                v = Mathf.Clamp(v - 0.1f, 0, 1f);
            }

            // This runs after the accelerate block, so with both held v settles at 0.
            if (reverse == true) {
                v = Mathf.Clamp(v - 0.1f, -1, 0f);
            } else if (reverse == false && v < 0) {
                v = Mathf.Clamp(v + 0.1f, -1, 0f);
            }

            if (right == true) {
                h = Mathf.Clamp(h + 0.1f, 0, 1f);
            } else if (right == false && h > 0) {
                    h = Mathf.Clamp(h - 0.1f, 0, 1f);
            }

            if (left == true) {
                h = Mathf.Clamp(h - 0.1f, -1, 0f);
            } else if (left == false && h < 0) {
                h = Mathf.Clamp(h + 0.1f, -1, 0f);
            }

            // Throttle strictly between -0.2 and 0.2 is sent as zero.
            if (v > -0.2 && v < 0.2) {
	            v2 = 0;
            } else
            	v2 = v;


            // The same v2 is passed as both pedal arguments.
            m_Car.Move(h, v2, v2, hb);
        }

        public void acceleration (bool flag) {
            accelerate = flag;
            print("Accel pressed");
        }

        public void deacceleration (bool flag) {
            reverse = flag;
            print("Rev pressed");
        }
        public void TurnRight (bool flag) {
            right = flag;
            print("Right pressed");
        }

        public void TurnLeft (bool flag) {
            left = flag;
            print("Left pressed");
        }

        public void HandBrake (float val) {
            hb = val;
            check = true;
            // check was just set true, so only val decides this; a zero value also makes an
            // immediate extra Move call outside FixedUpdate.
            if (val == 0 && check == true) {
                check = false;
                m_Car.Move (0f, -1f, -1f, 0f);
            }

        }
    }
}
