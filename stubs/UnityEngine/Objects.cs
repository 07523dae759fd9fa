// Stand-in for the Unity engine's object model (Object, GameObject, components, transforms).
// Unity can't run here; this holds only the members that the scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies a GameObject with its children and components; fields and delegates that point
		/// inside the original point inside the copy.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			// Only a GameObject can be passed here, since a component fails this cast, and the
			// copy keeps the original's name; Unity also accepts a component, cloning its
			// GameObject, and appends (Clone) to the name.
			GameObject copy = Copy((GameObject)(object)original, map);
			foreach (object clone in map.Values)
				for (Type t = clone.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(clone);
						Delegate d = value as Delegate;
						if (value != null && map.ContainsKey(value))
							f.SetValue(clone, map[value]);
						else if (d != null && d.Target != null && map.ContainsKey(d.Target))
							f.SetValue(clone, Delegate.CreateDelegate(d.GetType(), map[d.Target], d.Method));
					}
			copy.transform.parentTransform = null;
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
				Engine.Add(b);
			return (T)(object)copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> map)
		{
			GameObject copy = (GameObject)original.MemberwiseClone();
			map[original] = copy;
			copy.components = new List<Component>();
			foreach (Component c in original.components)
			{
				Component clone = (Component)c.MemberwiseClone();
				map[c] = clone;
				copy.components.Add(clone);
			}
			Transform transform = (Transform)map[original.transform];
			transform.children = new List<Transform>();
			foreach (Transform child in original.transform.children)
				transform.children.Add(Copy(child.gameObject, map).transform);
			return copy;
		}

		/// <summary>
		/// Keeps the object and its children alive when another scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).persistent = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool persistent;

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives a new GameObject a plain
			// Transform.
			transform = new RectTransform { gameObject = this };
			components.Add(transform);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Activating wakes the components that are now active for the first time.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value)
				Engine.Awaken();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour)
				Engine.Add(component as MonoBehaviour);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Searches this object, then its children, skipping inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = gameObject.activeInHierarchy ? GetComponent<T>() : default(T);
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild(i).GetComponentInChildren<T>();
			return found;
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(System.Collections.IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent => parentTransform;

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string childName)
		{
			// Only a direct child's exact name matches; Unity's Find also follows paths such as
			// a/b.
			return children.Find(c => c.gameObject.name == childName);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			// A null parent throws here, while Unity's SetParent(null) moves the transform to the
			// root.
			newParent.children.Add(this);
			if (worldPositionStays)
				position = world;
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(parentTransform.children.Count);
		}

		public void SetSiblingIndex(int index)
		{
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(Math.Min(index, parentTransform.children.Count), this);
		}

		Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);

		static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public Vector3 position
		{
			// Rotation is ignored here, unlike in Unity.
			get { return parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 scale = lossyScale, offset = point - position;
			return new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
