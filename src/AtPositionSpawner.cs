/*
 * Instantiates the configured prefab at a world position the caller passes in, with no rotation.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class AtPositionSpawner : MonoBehaviour
{
    /// <summary>
    /// Keeps prefab references saved under the earlier field name.
    /// </summary>
    [SerializeField] [FormerlySerializedAs("groupHealPrefab")] private GameObject prefab;

    public GameObject Prefab
    {
        get => prefab;
        set => prefab = value;
    }

    public void SpawnAtPosition(Vector3 targetPosition)
    {
        Instantiate(Prefab, targetPosition, Quaternion.identity);
    }
}
