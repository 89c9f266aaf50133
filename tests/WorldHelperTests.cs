/*
 * GiveAllCharactersPrefab gives every character a teleporter prefab. The survivor fades out in
 * place, reappears at the EndlessWeaponContainer with a weapon, fades back in, and then loses both
 * the fade effect and the teleporter. AtPositionSpawner is also checked to place its prefab at the
 * given point.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 28: world helpers - the teleport to the base's weapon store and the spawners.</summary>
public class WorldHelperTests : Part2Scene
{
	[Fact]
	public void TeleportFadesTheSurvivorOutMovesItToTheWeaponStoreAndFadesItBackIn()
	{
		CharacterBehaviour survivor = Survivors(1, Vector3.zero, new System.Type[0], prefab =>
		{
			GameObject body = Host.CreatePrefab("Body");
			body.AddComponent<SpriteRenderer>();
			body.transform.SetParent(prefab.transform);
		})[0];
		With(New<EndlessWeaponContainer>("Weapon store"), "weapon", Asset<WeaponItem>())
			.transform.position = new Vector3(20, 0, 0);
		GameObject teleporter = Host.CreatePrefab("Teleporter");
		teleporter.AddComponent<BaseTeleporter>();
		With(New<GiveAllCharactersPrefab>("Give"), "prefab", teleporter).GiveAllCharactersMyPrefab();
		Host.RunFor(1f);
		// Partway through the fade-out the survivor has not moved yet.
		Assert.InRange(survivor.GetComponentInChildren<_2dxFX_NewTeleportation2>()._Fade, 0.1f, 0.9f);
		Near(Vector3.zero, survivor.Position);
		Host.RunFor(2f);
		Near(new Vector3(20, 0, 0), survivor.Position);
		Assert.NotNull(survivor.Character.Stats.WeaponItemSlot);
		Assert.InRange(survivor.GetComponentInChildren<_2dxFX_NewTeleportation2>()._Fade, 0.1f, 0.9f);
		Host.RunFor(1.1f);
		Assert.Null(survivor.GetComponentInChildren<_2dxFX_NewTeleportation2>());
		Assert.Null(survivor.GetComponentInChildren<BaseTeleporter>());

		var spawner = New<AtPositionSpawner>("Spawner");
		spawner.Prefab = Host.CreatePrefab("Heal");
		spawner.SpawnAtPosition(new Vector3(3, 4, 0));
		// Unity names an instantiated copy with a "(Clone)" suffix, and that name is used to find
		// the spawned object.
		Near(new Vector3(3, 4, 0), GameObject.Find("Heal(Clone)").transform.position);
	}
}
