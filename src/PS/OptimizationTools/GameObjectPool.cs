using System.Collections.Generic;
using UnityEngine;

namespace PS.OptimizationTools
{
    /// <summary>
    /// Reuses instances instead of creating and destroying them; instances are kept per prefab name.
    /// </summary>
    public class GameObjectPool : MonoBehaviour
    {
        private readonly Dictionary<string, Stack<Transform>> pooledInstances = new Dictionary<string, Stack<Transform>>();

        public Transform RequestInstance(Transform prefab)
        {
            Stack<Transform> pooled;
            if (pooledInstances.TryGetValue(prefab.name, out pooled))
            {
                while (pooled.Count > 0)
                {
                    Transform instance = pooled.Pop();
                    // Pooled instances destroyed with their parent are skipped.
                    if (instance == null)
                        continue;
                    instance.gameObject.SetActive(true);
                    return instance;
                }
            }

            Transform created = Instantiate(prefab);
            created.name = prefab.name;
            return created;
        }

        public void ReturnInstance(Transform instance)
        {
            instance.gameObject.SetActive(false);
            foreach (var resettable in instance.GetComponents<IObjectAddedToPool>())
            {
                resettable.onAddedObjectToPool();
            }

            // Instances made outside the pool carry the clone suffix.
            string key = instance.name.Replace("(Clone)", string.Empty);
            Stack<Transform> pooled;
            if (!pooledInstances.TryGetValue(key, out pooled))
            {
                pooled = new Stack<Transform>();
                pooledInstances.Add(key, pooled);
            }
            pooled.Push(instance);
        }
    }
}
