// A plain stand-in for the Unity engine: objects, components and transforms of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		static bool Gone(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => a is null || b is null ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>A live copy of a game object, placed at the given pose.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The cast lets only a GameObject be copied; Unity also accepts a component and
			// returns the matching component of the copy.
			GameObject copy = Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
				copy.Add((Component)Activator.CreateInstance(c.GetType()), c);
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		/// <summary>Takes the object and its children out of the scene at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Component =>
			Engine.scene.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = Add(new Transform(), null);
			Engine.scene.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Unity would also call OnEnable or OnDisable on the scripts; this only sets the flag.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public bool CompareTag(string tag) => this.tag == tag;
		public T AddComponent<T>() where T : Component, new() => Add(new T(), null);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInParent<T>() where T : Component
		{
			T found = GetComponent<T>();
			return found || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
		}

		/// <summary>Adds a component with the public fields of another, copied as the serializer does: a list gets its own.</summary>
		internal T Add<T>(T c, Component from) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = f.GetValue(from ?? c);
				if (f.FieldType.IsGenericType && typeof(IList).IsAssignableFrom(f.FieldType))
				{
					var list = (IList)Activator.CreateInstance(f.FieldType);
					foreach (object item in (IList)value ?? list) list.Add(item);
					value = list;
				}
				f.SetValue(c, value);
			}
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
	}

	/// <summary>A script; the engine finds its Start, Update, FixedUpdate and OnTriggerEnter2D by reflection.</summary>
	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	/// <summary>Position and rotation in world space, kept relative to the parent.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public Vector3 position
		{
			// Unlike Unity, the parent's scale plays no part in the world position.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public void SetParent(Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			position = p;
			rotation = r;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Vector3 right => rotation * Vector3.right;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Translate(Vector3 translation) => position += rotation * translation;
	}
}
