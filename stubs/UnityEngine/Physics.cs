// Plain stand-in for Unity's ray casts and Camera (Unity cannot run here): box colliders, orthographic camera.
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public static class Physics
	{
		// The nearest box on an active object of the mask's layers; rotation is ignored.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (BoxCollider box in Engine.Live().OfType<BoxCollider>())
			{
				if (!box.enabled || (layerMask & 1 << box.gameObject.layer) == 0)
					continue;
				Transform t = box.transform;
				Vector3 s = t.lossyScale, mid = t.position + Vector3.Scale(box.center, s), half = Vector3.Scale(box.size, s) * 0.5f;
				float near = float.NegativeInfinity, far = maxDistance;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i] - mid[i], d = ray.direction[i], h = Mathf.Abs(half[i]);
					if (d == 0f)
						far = Mathf.Abs(o) > h ? -1f : far;
					else
					{
						near = Mathf.Max(near, Mathf.Min((-h - o) / d, (h - o) / d));
						far = Mathf.Min(far, Mathf.Max((-h - o) / d, (h - o) / d));
					}
				}
				if (near >= 0f && near <= far)
				{
					found = true;
					maxDistance = near;
					hitInfo = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = box };
				}
			}
			return found;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		public static Camera main => Engine.Live().OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			float k = 2f * orthographicSize / pixelHeight;
			// The ray always comes out orthographic along the camera's forward axis, even when
			// orthographic is false, where Unity would cast a perspective ray from the camera.
			return new Ray(t.position + t.right * ((position.x - pixelWidth / 2f) * k) + t.up * ((position.y - pixelHeight / 2f) * k), t.forward);
		}
	}
}
