/*
 * At startup, instantiates count copies of the pixel prefab (10000 by default) and returns each to
 * the shared blood pool, so the pool holds them before any explosion asks.
 */
using UnityEngine;
using PS.OptimizationTools;

public class PrePoolBlood : MonoBehaviour 
{

    [SerializeField]
    private SpriteRenderer pixelPrefab;
    [SerializeField]
    private int count = 10000;

    private void Start()
    {
        for (int i = 0; i < count; i++)
        {
            GameObject pixel = Instantiate(pixelPrefab).gameObject;
            PixelBloodRecycling.bloodPool.ReturnInstance(pixel.transform);
        }
    }

}
