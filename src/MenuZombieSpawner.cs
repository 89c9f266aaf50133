/*
 * Spawns one pooled menu zombie every spawnRate seconds for as long as the coroutine runs. Each
 * zombie gets a random prefab and a random spawn point. Its height is scattered within that
 * point's variation, and it is given a walk direction and an x position at which it returns itself
 * to the pool.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuZombieSpawner : MonoBehaviour
{
	[Serializable]
	private class SpawnPoint
	{
		public float distanceToWalk;

		public float positionVariation;

		public Transform SpawnTransform;

		public bool walkLeft;
	}

	[SerializeField]
	private Transform parentTransform;

	[SerializeField]
	private MenuZombie[] possibleZombies;

	[SerializeField]
	private SpawnPoint[] spawnPoints;

	[SerializeField]
	private float spawnRate;

	private void Start()
	{
		StartCoroutine(Spawning());
	}

	private IEnumerator Spawning()
	{
		WaitForSeconds wait = new WaitForSeconds(spawnRate);
		while (true)
		{
			SpawnPoint sp = spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)];
			MenuZombie newZombie = GameObjectSingleton<DDPoolFactory>.Instance.Pool.RequestInstance(possibleZombies[UnityEngine.Random.Range(0, possibleZombies.Length)].transform).GetComponent<MenuZombie>();
			Transform zTransform = newZombie.transform;
			zTransform.SetParent(parentTransform);
			Vector3 spawnPos = sp.SpawnTransform.position;
			float minY = spawnPos.y - sp.positionVariation;
			float maxY = spawnPos.y + sp.positionVariation;
			// The height is drawn between spawn y minus and plus positionVariation, so a variation
			// of 0 always spawns at exactly the spawn y.
			Vector2 pos = new Vector2(spawnPos.x, UnityEngine.Random.Range(minY, maxY));
			zTransform.position = pos;
			newZombie.WalkLeft = sp.walkLeft;
			// The destination lies distanceToWalk along the walk direction: a spawn x of 10 and a
			// distance of 25 give -15 when walking left and 35 when walking right.
			newZombie.DestinationX = ((!sp.walkLeft) ? (spawnPos.x + sp.distanceToWalk) : (spawnPos.x - sp.distanceToWalk));
			yield return wait;
		}
	}
}
