// A plain stand-in for the Unity engine: physics, animation, particles, renderers and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		/// <summary>
		/// This stub changes velocity only when code sets it, unlike Unity, where gravity and drag
		/// also act on a dynamic body.
		/// </summary>
		public Vector2 velocity;
	}

	public class Collider2D : Component
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>The nearest circle on a layer in the mask that the segment crosses; the start counts when it lies inside.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			var hit = new RaycastHit2D();
			float nearest = float.MaxValue;
			Vector2 d = end - start;
			// Only CircleCollider2D objects are tested in this stub, whereas Unity's Linecast
			// checks every kind of 2D collider on the layers in the mask.
			foreach (CircleCollider2D circle in Object.FindObjectsOfType<CircleCollider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Vector2 f = start - (Vector2)circle.transform.position;
				float a = Vector3.Dot(d, d), b = 2 * Vector3.Dot(f, d), c = Vector3.Dot(f, f) - circle.radius * circle.radius;
				float disc = b * b - 4 * a * c;
				if (disc < 0) continue;
				float t = c <= 0 ? 0 : (-b - (float)Math.Sqrt(disc)) / (2 * a);
				if (t < 0 || t > 1 || t >= nearest) continue;
				nearest = t;
				hit.point = start + d * t;
				hit.collider = circle;
			}
			return hit;
		}
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1;
		public bool enableEmission = true;
	}

	/// <summary>Draws a unit-sized sprite scaled by the object's localScale.</summary>
	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public Bounds bounds => new Bounds(transform.position, transform.localScale);
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public Vector3 GetPosition(int index) => positions[index];
	}

	public class Camera : Component
	{
		public float orthographicSize = 5, aspect = 1, nearClipPlane = 0.3f, farClipPlane = 1000;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));
	}
}
