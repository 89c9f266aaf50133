/*
 * Fills its own transform with crate cards. The crate manager is loaded only on the first enable,
 * and every enable rebuilds the list. Rebuild destroys the existing children and creates one card
 * per crate.
 */
using System.Linq;
using JetBrains.Annotations;
using ZENRIVAN.Games.RA.Game.CrateSystem;
using UnityEngine;


public class CrateOverviewUIList : MonoBehaviour
{
	[SerializeField] LootCrateManager crateManager;
	[SerializeField] CrateOverviewUIInstance crateUIInstancePrefab;
	bool setUp;
	UnityEngine.UI.GridLayoutGroup layoutGroup;

	void OnEnable()
	{
		if (setUp == false)
		{
			crateManager.Load();
			setUp = true;
		}

		if (setUp)
		{
			Rebuild();
		}
	}

	public void Rebuild()
	{
		Clear();
		// Ascending order puts the soonest-ready crate first; for example, 0 s, 30 s and 3600 s
		// appear in that order.
		IOrderedEnumerable<LootCrateInstance> crateInstances = crateManager.LootCrates.OrderBy(l => l.RemainingSeconds);
		foreach (LootCrateInstance instance in crateInstances)
		{
			CreateInstanceRepresentation(instance);
		}
	}

	void CreateInstanceRepresentation(LootCrateInstance instance)
	{
		CrateOverviewUIInstance newInstance = Instantiate(crateUIInstancePrefab, transform);
		newInstance.Setup(instance);
	}

	void Clear()
	{
		foreach (Transform child in transform)
		{
			Destroy(child.gameObject);
		}
	}
}
