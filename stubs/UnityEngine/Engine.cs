// A plain stand-in for the Unity engine: its loop, time, input, log and random numbers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's loop, which the host drives: one Step is one frame of 0.02 s.</summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
		static float fixedTime;

		/// <summary>Keeps a built object out of the scene, as a prefab: never stepped, never found.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			scene.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
			return prefab;
		}

		public static void Step()
		{
			fixedTime += frameTime * Time.timeScale;
			Time.deltaTime = Time.fixedDeltaTime;
			for (; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
			{
				Send("FixedUpdate");
				Simulate();
			}
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Send("Update");
			foreach (GameObject g in doomed.ToList()) Remove(g);
			doomed.Clear();
			Input.before = new HashSet<string>(Input.held);
		}

		public static void Reset()
		{
			scene.Clear();
			doomed.Clear();
			touching.Clear();
			fixedTime = Time.time = 0;
			Time.timeScale = 1;
			Input.held.Clear();
			Input.before.Clear();
			Input.axes.Clear();
		}

		static List<MonoBehaviour> Scripts() => Object.FindObjectsOfType<MonoBehaviour>().ToList();

		static void Call(MonoBehaviour script, string message, params object[] args) =>
			script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);

		static void Send(string message)
		{
			foreach (MonoBehaviour s in Scripts().Where(s => !s.started))
			{
				s.started = true;
				Call(s, "Start");
			}
			foreach (MonoBehaviour s in Scripts().Where(s => s.started)) Call(s, message);
		}

		/// <summary>Moves the bodies by their velocity, then tells both objects of each pair of circles that begin to overlap.</summary>
		static void Simulate()
		{
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
				body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
			CircleCollider2D[] circles = Object.FindObjectsOfType<CircleCollider2D>();
			var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < circles.Length; i++)
				for (int j = i + 1; j < circles.Length; j++)
				{
					CircleCollider2D a = circles[i], b = circles[j];
					if (((Vector2)a.transform.position - (Vector2)b.transform.position).magnitude >= a.radius + b.radius) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Trigger(a, b);
					Trigger(b, a);
				}
			touching = now;
		}

		static void Trigger(Collider2D self, Collider2D other)
		{
			foreach (MonoBehaviour s in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter2D", other);
		}

		static void Remove(GameObject g)
		{
			g.transform.parent?.children.Remove(g.transform);
			foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
			scene.Remove(g);
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
		}
	}

	public static class Time
	{
		public static float deltaTime = Engine.frameTime, fixedDeltaTime = 0.02f, timeScale = 1, time;
	}

	/// <summary>Mouse and keyboard, read from the state that the host sets: axes by name, held buttons as "mouse0", "mouse1" and keys by name.</summary>
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> before = new HashSet<string>();

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetMouseButton(int button) => held.Contains("mouse" + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp("mouse" + button);
		public static bool GetKeyDown(string key) => held.Contains(key) && !before.Contains(key);
		public static bool GetKeyUp(string key) => !held.Contains(key) && before.Contains(key);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
		/// <summary>max is excluded; with min above max the value lies in (max, min].</summary>
		public static int Range(int min, int max) => min + (int)Math.Floor(source.NextDouble() * (max - min));
	}
}
