// Stand-in for UnityEngine (Unity engine): 2D physics as circles on layers - the queries the scripts make
// and OnCollisionEnter2D when two solid colliders start to overlap in a fixed step. No forces: a Rigidbody2D
// only marks a dynamic body, which the step pushes out of the solid colliders it overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Sits at its object's position; a plain Collider2D is a point.</summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		internal virtual float WorldRadius => 0f;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
		}
	}

	/// <summary>A dynamic body: each fixed step moves its object out of the solid colliders it overlaps.</summary>
	public class Rigidbody2D : Component
	{
	}

	public class Collision2D
	{
		/// <summary>The other object's collider.</summary>
		public Collider2D collider { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
	}

	public static class Physics2D
	{
		/// <summary>Every layer but 2 ("Ignore Raycast").</summary>
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool queriesHitTriggers { get; set; } = true;
		private static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
		private static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
		{
			if (ignore) ignored.Add(Pair(collider1, collider2));
			else ignored.Remove(Pair(collider1, collider2));
		}

		/// <summary>The project's layer collision matrix, which the host sets up: solid colliders on these two
		/// layers do not collide (queries still see them).</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) ignoredLayers.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
			else ignoredLayers.Remove((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
			Sweep(point, Vector2.zero, 0f, radius, layerMask).Select(h => h.collider).ToArray();

		/// <summary>Fills at most results.Length colliders; returns how many.</summary>
		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers)
		{
			int count = 0;
			foreach (var hit in Sweep(point, Vector2.zero, 0f, radius, layerMask))
			{
				if (count == results.Length) break;
				results[count++] = hit.collider;
			}
			return count;
		}

		/// <summary>A collider that contains the point, if any.</summary>
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) =>
			Sweep(point, Vector2.zero, 0f, 0f, layerMask).FirstOrDefault().collider;

		/// <summary>With a zero direction this is an overlap query.</summary>
		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction,
			float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			Sweep(origin, direction, distance, radius, layerMask).OrderBy(h => h.along)
				.Select(h => new RaycastHit2D { collider = h.collider }).ToArray();

		/// <summary>The nearest collider on the ray; with a zero direction, one containing the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction,
			float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
			new RaycastHit2D { collider = Sweep(origin, direction, distance, 0f, layerMask).OrderBy(h => h.along).FirstOrDefault().collider };

		private static IEnumerable<Collider2D> Colliders() =>
			Host.behaviours.OfType<Collider2D>().Where(c => c.isLive).ToArray();

		/// <summary>Colliders within radius of the segment from origin along direction (length 0 if no direction),
		/// with how far along it they are nearest.</summary>
		private static IEnumerable<(Collider2D collider, float along)> Sweep(Vector2 origin, Vector2 direction, float distance, float radius, int layerMask)
		{
			Vector2 d = direction.normalized;
			float length = d == Vector2.zero ? 0f : Mathf.Min(distance, 1e6f);
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !queriesHitTriggers)) continue;
				Vector2 p = c.transform.position;
				float along = Mathf.Clamp(Vector2.Dot(p - origin, d), 0f, length);
				float reach = radius + c.WorldRadius;
				if ((origin + d * along - p).sqrMagnitude <= reach * reach) yield return (c, along);
			}
		}

		private static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.instanceId < b.instanceId ? (a, b) : (b, a);

		/// <summary>One fixed step: pairs of solid colliders that overlap now but did not before collide.</summary>
		internal static void Step()
		{
			Collider2D[] solid = Colliders().Where(c => !c.isTrigger).ToArray();
			Vector2[] position = solid.Select(c => (Vector2)c.transform.position).ToArray();
			float[] radius = solid.Select(c => c.WorldRadius).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < solid.Length; i++)
				for (int j = i + 1; j < solid.Length; j++)
				{
					float reach = radius[i] + radius[j];
					if ((position[i] - position[j]).sqrMagnitude <= reach * reach && solid[i].gameObject != solid[j].gameObject
						&& !ignored.Contains(Pair(solid[i], solid[j])) && !LayersIgnored(solid[i].gameObject.layer, solid[j].gameObject.layer))
						now.Add(Pair(solid[i], solid[j]));
				}
			foreach (var (a, b) in now)
				Separate(a, b);
			foreach (var (a, b) in now)
			{
				if (touching.Contains((a, b))) continue;
				Collide(a, b);
				Collide(b, a);
			}
			touching = now;
		}

		/// <summary>Pushes the dynamic bodies of an overlapping pair apart, half each when both move.</summary>
		private static void Separate(Collider2D a, Collider2D b)
		{
			bool moveA = a.GetComponent<Rigidbody2D>() != null, moveB = b.GetComponent<Rigidbody2D>() != null;
			Vector2 between = (Vector2)b.transform.position - (Vector2)a.transform.position;
			float distance = between.magnitude, overlap = a.WorldRadius + b.WorldRadius - distance;
			if (!(moveA || moveB) || overlap <= 0f) return;
			Vector2 push = (distance > 0f ? between / distance : new Vector2(1f, 0f)) * (moveA && moveB ? overlap / 2f : overlap);
			if (moveA) a.transform.position -= (Vector3)push;
			if (moveB) b.transform.position += (Vector3)push;
		}

		private static bool LayersIgnored(int a, int b) => ignoredLayers.Contains((Math.Min(a, b), Math.Max(a, b)));

		private static void Collide(Collider2D self, Collider2D other)
		{
			var collision = new Collision2D { collider = other };
			foreach (Component c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour m && m.awoken && !m.isDestroyed) Host.Send(m, "OnCollisionEnter2D", collision);
		}

		internal static void Clear()
		{
			queriesHitTriggers = true;
			ignored.Clear();
			ignoredLayers.Clear();
			touching.Clear();
		}
	}
}
