// Replacement for Simple Waypoint System's PathManager: the waypoints of a path.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }
}
