// Stand-in for Unity's colliders and physics queries: world axis-aligned boxes. Each frame a
// collider that starts to overlap an active trigger gets OnTriggerEnter on both objects, once
// per entry; Raycast hits the nearest enabled, active, non-trigger collider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal bool IsLive
        {
            get { return enabled && !destroyed && gameObject.activeInHierarchy; }
        }

        internal virtual void GetBounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Raycasts and trigger checks here test this world-aligned box, so they also meet the
        /// empty corners around a rotated box. Unity tests the rotated box itself.
        /// </summary>
        internal override void GetBounds(out Vector3 min, out Vector3 max)
        {
            Vector3 half = Vector3.Scale(transform.lossyScale, size) / 2;
            Quaternion rotation = transform.rotation;
            // The world box around the rotated box.
            Vector3 ax = rotation * new Vector3(half.x, 0, 0);
            Vector3 ay = rotation * new Vector3(0, half.y, 0);
            Vector3 az = rotation * new Vector3(0, 0, half.z);
            Vector3 extent = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            Vector3 mid = transform.TransformPoint(center);
            min = mid - extent;
            max = mid + extent;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear()
        {
            touching.Clear();
        }

        internal static void CheckTriggers()
        {
            // Trigger pairs here need no Rigidbody on either object, and only OnTriggerEnter is
            // ever sent. Unity needs a Rigidbody on one of the two and also sends OnTriggerStay
            // and OnTriggerExit.
            List<Collider> live = PlayerLoop.Colliders.FindAll(collider => collider.IsLive);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in live)
            {
                if (!trigger.isTrigger)
                {
                    continue;
                }
                Vector3 tMin, tMax;
                trigger.GetBounds(out tMin, out tMax);
                foreach (Collider other in live)
                {
                    // Two triggers never pair here, though Unity also sends trigger messages
                    // between two triggers when one of them has a Rigidbody.
                    if (other.isTrigger || other.gameObject == trigger.gameObject)
                    {
                        continue;
                    }
                    Vector3 oMin, oMax;
                    other.GetBounds(out oMin, out oMax);
                    if (oMin.x <= tMax.x && oMax.x >= tMin.x && oMin.y <= tMax.y && oMax.y >= tMin.y && oMin.z <= tMax.z && oMax.z >= tMin.z)
                    {
                        now.Add((trigger, other));
                    }
                }
            }
            foreach ((Collider, Collider) pair in now)
            {
                if (!touching.Contains(pair) && pair.Item1.IsLive && pair.Item2.IsLive)
                {
                    SendEnter(pair.Item1, pair.Item2);
                    SendEnter(pair.Item2, pair.Item1);
                }
            }
            touching = now;
        }

        private static void SendEnter(Collider self, Collider other)
        {
            foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>())
            {
                if (!mb.destroyed && mb.awoken)
                {
                    PlayerLoop.Call(mb, "OnTriggerEnter", other);
                }
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in PlayerLoop.Colliders)
            {
                // Triggers are always skipped here, while Unity's Raycast hits them by default. A
                // ray that starts inside a box hits it at distance 0, where Unity reports no hit
                // for that collider.
                if (!collider.IsLive || collider.isTrigger)
                {
                    continue;
                }
                Vector3 min, max;
                collider.GetBounds(out min, out max);
                float distance;
                if (Hits(ray, min, max, out distance) && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = collider;
                    hitInfo.distance = distance;
                    hitInfo.point = ray.GetPoint(distance);
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Slab test of a ray against a box.</summary>
        private static bool Hits(Ray ray, Vector3 min, Vector3 max, out float distance)
        {
            float near = 0;
            float far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }
}
