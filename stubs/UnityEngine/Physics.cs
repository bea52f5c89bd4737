// A stand-in for the Unity engine: boxes in world axes, raycasts and contacts.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		/// <summary>
		/// Bounds come only from position, center and size; Unity also applies the transform's
		/// rotation and scale.
		/// </summary>
		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => transform.position + center + size * 0.5f;
	}

	// A marker only: the boxes move by their transforms.
	public class Rigidbody : Component { }

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		static List<BoxCollider> Boxes() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).ToList();

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out RaycastHit hit, maxDistance);

		// The nearest box within maxDistance; a box the ray starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float nearest = maxDistance;
			foreach (BoxCollider box in Boxes())
			{
				Vector3 min = box.min, max = box.max;
				float enter = 0f, exit = nearest;
				bool inside = true;
				for (int axis = 0; axis < 3; axis++)
				{
					inside &= origin[axis] > min[axis] && origin[axis] < max[axis];
					if (Mathf.Abs(dir[axis]) < 1e-6f)
					{
						if (origin[axis] < min[axis] || origin[axis] > max[axis])
							exit = -1f;
						continue;
					}
					float t1 = (min[axis] - origin[axis]) / dir[axis], t2 = (max[axis] - origin[axis]) / dir[axis];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (!inside && enter <= exit)
				{
					nearest = enter;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		// Boxes that begin to overlap get OnTriggerEnter where either is a trigger, else OnCollisionEnter in turn.
		internal static void Contacts()
		{
			List<BoxCollider> boxes = Boxes();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (Overlap(boxes[i], boxes[j]))
						now.Add((boxes[i], boxes[j]));
			// Pairs get these messages whether or not either has a Rigidbody, unlike Unity, which
			// sends them only when at least one of the two has one.
			foreach ((BoxCollider a, BoxCollider b) in now.Where(pair => !touching.Contains(pair)).ToList())
			{
				if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !Overlap(a, b))
					continue;
				if (a.isTrigger || b.isTrigger)
				{
					a.gameObject.Notify("OnTriggerEnter", b);
					b.gameObject.Notify("OnTriggerEnter", a);
				}
				else
				{
					a.gameObject.Notify("OnCollisionEnter", new Collision { gameObject = b.gameObject });
					b.gameObject.Notify("OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
			touching = now;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
			for (int axis = 0; axis < 3; axis++)
				if (aMax[axis] <= bMin[axis] || bMax[axis] <= aMin[axis])
					return false;
			return true;
		}
	}
}
