/*
 * Lazily creates one shared GameObjectPool for blood pixels on a new GameObject, and creates a new
 * one if the old pool has been destroyed.
 */
using PS.OptimizationTools;
using UnityEngine;

public class PixelBloodRecycling : MonoBehaviour
{
	private static GameObjectPool _bloodPool;
	public static GameObjectPool bloodPool
	{
		get
		{
			GameObjectPool gameObjectPool;
			// Equals(null) catches a destroyed pool that is still referenced.
			if (PixelBloodRecycling._bloodPool == null || ((PixelBloodRecycling._bloodPool.Equals(null))))
			{
				gameObjectPool = new GameObject("(System) Blood Recycling Pool").AddComponent<GameObjectPool>();
				PixelBloodRecycling._bloodPool = gameObjectPool;
			}
			else
			{
				gameObjectPool = PixelBloodRecycling._bloodPool;
			}
			return gameObjectPool;
		}
	}
}
