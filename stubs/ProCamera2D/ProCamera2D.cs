// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): the camera component keeps its targets and,
// each LateUpdate, puts its object (the camera) over the average position of the live targets, keeping its z.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public class ProCamera2D : MonoBehaviour
	{
		public readonly List<Transform> CameraTargets = new List<Transform>();

		public void AddCameraTarget(Transform target) => CameraTargets.Add(target);

		public void RemoveAllCameraTargets() => CameraTargets.Clear();

		void LateUpdate()
		{
			Vector3 sum = Vector3.zero;
			int count = 0;
			foreach (var target in CameraTargets)
			{
				if (target == null) continue;
				sum += target.position;
				count++;
			}
			if (count > 0)
				transform.position = new Vector3(sum.x / count, sum.y / count, transform.position.z);
		}
	}
}
