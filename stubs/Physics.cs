// Stand-in for Unity's physics: ray and sphere tests against the scene's box colliders, with
// layer masks. Only the members that the project calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;

		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class MeshCollider : Collider
	{
	}

	public static class LayerMask
	{
		private static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

		/// <summary>A name not seen before gets the next free user layer, from 8 on.</summary>
		public static int NameToLayer(string layerName)
		{
			int layer;
			// Unity's NameToLayer returns -1 for a name that is not defined as a layer. Here the
			// first new name gets layers.Count + 7 = 8, because Default fills the one starting
			// entry.
			if (!layers.TryGetValue(layerName, out layer))
				layers[layerName] = layer = layers.Count + 7;
			return layer;
		}
	}

	public static class Physics
	{
		private static List<BoxCollider> Boxes(int layerMask)
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in Engine.scene)
			{
				// Only the first BoxCollider of each object is tested here. Unity tests every
				// collider on an object, of any shape.
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box != null && (layerMask & (1 << go.layer)) != 0)
					boxes.Add(box);
			}
			return boxes;
		}

		/// <summary>The nearest hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			foreach (RaycastHit hit in RaycastAll(ray, maxDistance, layerMask))
				if (hitInfo.collider == null || hit.distance < hitInfo.distance)
					hitInfo = hit;
			return hitInfo.collider != null;
		}

		/// <summary>Every box that the ray enters within maxDistance; one that holds its origin is not hit.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (BoxCollider box in Boxes(layerMask))
			{
				Vector3 center = box.transform.position + box.center;
				float enter = 0, exit = maxDistance;
				int axis = -1;
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], min = center[i] - box.size[i] / 2, max = center[i] + box.size[i] / 2;
					if (Math.Abs(d) < 1e-8f)
					{
						if (o < min || o > max)
							exit = -1;
						continue;
					}
					float t1 = Math.Min((min - o) / d, (max - o) / d), t2 = Math.Max((min - o) / d, (max - o) / d);
					if (t1 > enter)
					{
						enter = t1;
						axis = i;
					}
					exit = Math.Min(exit, t2);
				}
				if (axis < 0 || enter > exit)
					continue;
				RaycastHit hit = new RaycastHit { collider = box, distance = enter, point = ray.origin + ray.direction * enter };
				hit.normal[axis] = ray.direction[axis] > 0 ? -1 : 1;
				hits.Add(hit);
			}
			return hits.ToArray();
		}

		/// <summary>Every box whose nearest point lies within the radius.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			List<Collider> found = new List<Collider>();
			foreach (BoxCollider box in Boxes(layerMask))
			{
				Vector3 center = box.transform.position + box.center, nearest = position;
				for (int i = 0; i < 3; i++)
					nearest[i] = Math.Clamp(position[i], center[i] - box.size[i] / 2, center[i] + box.size[i] / 2);
				if (Vector3.Distance(nearest, position) <= radius)
					found.Add(box);
			}
			return found.ToArray();
		}
	}
}
