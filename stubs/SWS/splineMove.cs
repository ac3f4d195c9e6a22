// Stand-in for the Simple Waypoint System plug-in (SWS.splineMove): moves its object along
// straight lines between the path points that the scene sets, at speed units per second.
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] waypoints = new Vector3[0];
        public float speed = 5f;
        public Tween tween;
        bool paused;

        // Enabling the component starts the move, unless a caller already started it.
        void Start()
        {
            if (tween == null) StartMove();
        }

        void Update()
        {
            if (tween != null && !paused) tween.fullPosition += Time.deltaTime;
        }

        public void StartMove()
        {
            float length = 0f;
            for (int i = 1; i < waypoints.Length; i++) length += Vector3.Distance(waypoints[i - 1], waypoints[i]);
            paused = false;
            tween = new Tween(length / speed, MoveTo);
            tween.fullPosition = 0f;
        }

        // Pauses the move; a positive time resumes it after that many seconds.
        public void Pause(float seconds)
        {
            paused = true;
            if (seconds > 0f) StartCoroutine(Resume(seconds));
        }

        IEnumerator Resume(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            paused = false;
        }

        void MoveTo(float time)
        {
            if (waypoints.Length == 0) return;
            float distance = time * speed;
            for (int i = 1; i < waypoints.Length; i++)
            {
                float step = Vector3.Distance(waypoints[i - 1], waypoints[i]);
                if (distance <= step)
                {
                    transform.position = waypoints[i - 1] + (waypoints[i] - waypoints[i - 1]) * (step == 0f ? 0f : distance / step);
                    return;
                }
                distance -= step;
            }
            transform.position = waypoints[waypoints.Length - 1];
        }
    }
}
