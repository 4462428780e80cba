// Stand-ins for the bike, car-camera and helicopter kits: the controllers are only switched on and
// off by the scripts; the cameras follow their target from behind and above.
using UnityEngine;

public class BikeControl : MonoBehaviour { }

public class HelicopterController : MonoBehaviour { }

public class BikeCamera : MonoBehaviour
{
    public Transform target;
    void LateUpdate() => ChaseCamera.Follow(transform, target);
}

public class CarCamera : MonoBehaviour
{
    public Transform target;
    void LateUpdate() => ChaseCamera.Follow(transform, target);
}

static class ChaseCamera
{
    internal static void Follow(Transform camera, Transform target)
    {
        if (!target) return;
        camera.position = target.position - target.forward * 8f + Vector3.up * 3f;
        camera.LookAt(target);
    }
}
