// Stand-in for SplatterSystem (mesh blood splatters): nothing is drawn; every spawn is recorded with the
// branch settings in force at that moment.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SplatterSystem
{
	[Serializable]
	public class SplatterSettings
	{
		public float numBranchesMean;
		public float branchChildrenMean;
	}

	public class MeshSplatterManager : MonoBehaviour
	{
		public SplatterSettings defaultSettings = new SplatterSettings();

		public readonly List<(Vector3 position, Vector3 direction, Color color, float numBranchesMean, float branchChildrenMean)> Spawned
			= new List<(Vector3, Vector3, Color, float, float)>();

		/// <summary>A splatter with no direction (zero).</summary>
		public void Spawn(Vector3 position, Color color) => Spawn(position, Vector3.zero, color);

		public void Spawn(Vector3 position, Vector3 direction, Color color)
			=> Spawned.Add((position, direction, color, defaultSettings.numBranchesMean, defaultSettings.branchChildrenMean));
	}
}
