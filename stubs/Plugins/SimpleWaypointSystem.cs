// Stand-in for the Simple Waypoint System plug-in's splineMove (not rebuilt here): moves its object
// from waypoint to waypoint at its speed, round and round.
using System;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints;
        public float speed = 10f;
        /// <summary>The last waypoint reached.</summary>
        public int currentPoint;
        bool paused;

        void Start()
        {
            transform.position = waypoints[0].position;
        }

        void Update()
        {
            if (paused) return;
            var next = waypoints[(currentPoint + 1) % waypoints.Length].position;
            var way = next - transform.position;
            float distance = (float)Math.Sqrt(way.x * way.x + way.y * way.y + way.z * way.z);
            float step = speed * Time.deltaTime;
            if (step < distance)
            {
                transform.position = transform.position + way * (step / distance);
                return;
            }
            transform.position = next;
            currentPoint = (currentPoint + 1) % waypoints.Length;
        }

        /// <summary>Stops; after delay seconds, when it is above 0, goes on again.</summary>
        public void Pause(float delay)
        {
            paused = true;
            if (delay > 0) Invoke("Resume", delay);
        }

        public void Resume()
        {
            paused = false;
        }
    }
}
