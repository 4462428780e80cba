using UnityEngine;

public class FollowTargetCamera : MonoBehaviour
{
    public Transform Target;

    /// <summary>
    /// Share of the gap closed per physics step: 10 × 0.02 s = 20%.
    /// </summary>
    public float PositionFolowForce = 10;
    public float RotationFolowForce = 5;

    void Start()
    {
        
    }

    void FixedUpdate()
    {

        //Projecting target's forward direction onto the horizontal plane
        Vector3 look_direction = Vector3.forward;
        Vector3 proj_direction = Target.rotation * Vector3.forward;
        proj_direction.y = 0;
        // A target pointing straight up or down projects to zero, so keep world forward instead of
        // dividing by zero.
        if (proj_direction.magnitude > 0)
        {
            look_direction = proj_direction / proj_direction.magnitude;
        }

        //Folowing target
        transform.position = Vector3.Lerp(transform.position, Target.position, PositionFolowForce * Time.deltaTime);

        //Rotating to be parallel to the target's direction
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(look_direction), RotationFolowForce * Time.deltaTime);
    }
}
