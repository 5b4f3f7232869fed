// Stand-in for the Unity engine's physics and cameras: colliders hit as spheres, rays, a perspective
// camera, and a character controller that stands on the ground plane.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		// A sphere of half the largest scale around the object.
		internal bool Hit(Ray ray, out float distance)
		{
			float radius = Math.Max(transform.localScale.x, Math.Max(transform.localScale.y, transform.localScale.z)) / 2;
			Vector3 offset = ray.origin - transform.position;
			float b = Vector3.Dot(offset, ray.direction), disc = b * b - Vector3.Dot(offset, offset) + radius * radius;
			float root = (float)Math.Sqrt(Math.Max(disc, 0));
			distance = -b - root >= 0 ? -b - root : -b + root;
			return disc >= 0 && distance >= 0;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest enabled collider on the ray.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float distance;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if (c.enabled && c.Hit(ray, out distance) && distance <= maxDistance)
				{
					maxDistance = distance;
					hitInfo.collider = c;
				}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				return Player.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		// A perspective camera of 60 degrees over the screen.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(Math.PI / 6);
			var direction = new Vector3((2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	public enum CollisionFlags
	{
		None = 0,
		CollidedBelow = 4
	}

	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }

		// Moves the object and stops it on the ground plane y = 0.
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position, end = start + motion;
			CollisionFlags flags = CollisionFlags.None;
			if (end.y <= 0)
			{
				end.y = 0;
				flags = CollisionFlags.CollidedBelow;
			}
			transform.position = end;
			velocity = (end - start) / Time.deltaTime;
			return flags;
		}
	}
}
