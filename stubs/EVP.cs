// Stand-in for the EVP vehicle camera: follows its target from behind and above, eased by the
// project's CameraSmoothFollowSettings.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
        public CameraSmoothFollowSettings smoothFollow = new CameraSmoothFollowSettings();

        void LateUpdate()
        {
            if (!target) return;
            var s = smoothFollow;
            var back = target.forward;
            back.y = 0;
            var wanted = target.position - back.normalized * s.distance;
            wanted.y = target.position.y + s.height;
            var p = Vector3.Lerp(transform.position, wanted, s.rotationDamping * Time.deltaTime);
            p.y = transform.position.y + (wanted.y - transform.position.y) * Mathf.Clamp01(s.heightDamping * Time.deltaTime);
            transform.position = p;
            var look = target.position + Vector3.up * (s.height * s.viewHeightRatio) - p;
            if (look.sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(look);
        }
    }
}
