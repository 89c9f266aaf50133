// Stand-in for the A* Pathfinding Project (Pathfinding): the AIPath mover and the AstarPath graph object, on open
// ground: every path is the straight line, every position is walkable.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	/// <summary>Moves its object straight towards destination at maxSpeed each frame while canMove.</summary>
	public class AIPath : MonoBehaviour
	{
		public float maxSpeed = 1;
		public bool canMove = true;
		public float repathRate = 0.5f;

		/// <summary>Where to go; infinite (nowhere) until set.</summary>
		public Vector3 destination { get; set; } = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);

		/// <summary>The straight line needs no search, so there is no path to recalculate.</summary>
		public virtual void ForceRepath()
		{
		}

		protected virtual void Update()
		{
			if (!canMove || float.IsInfinity(destination.x)) return;
			Vector3 position = transform.position;
			float distance = Vector3.Distance(position, destination);
			float step = maxSpeed * Time.deltaTime;
			transform.position = distance <= step ? destination : position + (destination - position) * (step / distance);
		}
	}

	public struct NNInfo
	{
		public Vector3 position;
	}
}

/// <summary>The scene's pathfinding object; made on first use when the scene has none.</summary>
public class AstarPath : MonoBehaviour
{
	static AstarPath instance;

	/// <summary>Every area given to UpdateGraphs, in order.</summary>
	public readonly List<Bounds> updatedBounds = new List<Bounds>();

	public static AstarPath active => instance != null ? instance : (instance = FindObjectOfType<AstarPath>() ?? new GameObject("A*").AddComponent<AstarPath>());

	/// <summary>The nearest walkable position: on open ground, the position itself.</summary>
	public Pathfinding.NNInfo GetNearest(Vector3 position) => new Pathfinding.NNInfo { position = position };

	/// <summary>Open ground has nothing to rescan; the area is recorded.</summary>
	public void UpdateGraphs(Bounds bounds) => updatedBounds.Add(bounds);
}
