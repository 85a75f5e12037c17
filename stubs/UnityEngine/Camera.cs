// Stand-in for Unity's Camera and Screen: perspective or orthographic projection onto the screen,
// for ScreenPointToRay and its inverse WorldToScreenPoint. Nothing is rendered.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;

        public float aspect
        {
            get { return Screen.width / (float)Screen.height; }
        }

        private float HalfHeight
        {
            get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
        }

        /// <summary>
        /// This stub starts the perspective ray at the camera's own position, whereas Unity starts
        /// it on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float nx = pos.x / Screen.width * 2 - 1;
            float ny = pos.y / Screen.height * 2 - 1;
            if (orthographic)
            {
                Vector3 offset = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0);
                return new Ray(transform.position + transform.rotation * offset, transform.rotation * Vector3.forward);
            }
            Vector3 local = new Vector3(nx * HalfHeight * aspect, ny * HalfHeight, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>Screen pixels (x, y) and the distance in front of the camera (z).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float nx, ny;
            if (orthographic)
            {
                nx = local.x / (orthographicSize * aspect);
                ny = local.y / orthographicSize;
            }
            else
            {
                nx = local.x / (local.z * HalfHeight * aspect);
                ny = local.y / (local.z * HalfHeight);
            }
            return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, local.z);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        /// <summary>
        /// The fullscreen argument is ignored and the size changes at once; Unity also applies
        /// fullscreen and makes the change at the end of the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
