// Replacement for PoolManager's SpawnPool (PathologicalGames): Spawn reuses an inactive instance
// of the prefab or makes a new copy under the pool; Despawn deactivates an instance for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        private readonly Dictionary<Transform, GameObject> prefabOf = new Dictionary<Transform, GameObject>();
        private readonly List<Transform> despawned = new List<Transform>();

        public Transform Spawn(GameObject prefab)
        {
            Transform instance = despawned.Find(item => item && prefabOf[item] == prefab);
            if (instance != null)
            {
                despawned.Remove(instance);
                instance.gameObject.SetActive(true);
                return instance;
            }
            instance = Instantiate(prefab).transform;
            instance.SetParent(transform);
            prefabOf[instance] = prefab;
            return instance;
        }

        public void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
            if (!despawned.Contains(instance))
            {
                despawned.Add(instance);
            }
        }
    }
}
