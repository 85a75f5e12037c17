// Replacement for Simple Waypoint System's splineMove: moves its object along a PathManager's
// waypoints by path length each frame; speed is the seconds the whole path takes, as these
// scripts use it.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5;

        private bool moving;
        private float travelled;

        /// <summary>Starts from the first waypoint.</summary>
        public void StartMove()
        {
            travelled = 0;
            moving = true;
            transform.position = pathContainer.waypoints[0].position;
        }

        /// <summary>Keeps the place on the path and goes on at the new pace.</summary>
        public void ChangeSpeed(float value)
        {
            speed = value;
        }

        /// <summary>Halts where it is.</summary>
        public void Stop()
        {
            moving = false;
        }

        private void Update()
        {
            if (!moving)
            {
                return;
            }
            Transform[] points = pathContainer.waypoints;
            float length = 0;
            for (int i = 1; i < points.Length; i++)
            {
                length += Vector3.Distance(points[i - 1].position, points[i].position);
            }
            travelled += length * Time.deltaTime / speed;
            float left = travelled;
            for (int i = 1; i < points.Length; i++)
            {
                float piece = Vector3.Distance(points[i - 1].position, points[i].position);
                if (left <= piece)
                {
                    transform.position = Vector3.Lerp(points[i - 1].position, points[i].position, piece > 0 ? left / piece : 1);
                    return;
                }
                left -= piece;
            }
            transform.position = points[points.Length - 1].position;
            moving = false;
        }
    }
}
