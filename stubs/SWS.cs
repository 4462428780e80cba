// Stand-in for the SWS waypoint package: a path of waypoints and a mover that follows it.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    /// <summary>Moves its object along the path's waypoints from startPoint once onStart is set,
    /// and stops at the last one.</summary>
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public bool onStart;
        public int startPoint;
        public float speed = 5f;
        int next = -1;
        bool paused;
        float resumeAt = -1f;

        void Update()
        {
            if (paused && resumeAt >= 0 && Time.time >= resumeAt) paused = false;
            if (!onStart || !pathContainer || paused) return;
            var points = pathContainer.waypoints;
            if (next < 0)
            {
                next = System.Math.Min(startPoint, points.Length - 1);
                transform.position = points[next].position;
            }
            if (next >= points.Length) return;
            var to = points[next].position - transform.position;
            float step = speed * Time.deltaTime;
            if (to.magnitude <= step)
            {
                transform.position = points[next++].position;
                return;
            }
            transform.rotation = Quaternion.LookRotation(to);
            transform.position += to.normalized * step;
        }

        /// <summary>Stops moving; with seconds above 0 it moves on by itself after that time.</summary>
        public void Pause(float seconds = 0f)
        {
            paused = true;
            resumeAt = seconds > 0 ? Time.time + seconds : -1f;
        }

        public void Resume() => paused = false;
    }
}
