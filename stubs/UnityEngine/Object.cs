// Stand-in for Unity 4's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform. A destroyed object compares equal to null and is false as a bool, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		[NonSerialized] internal int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal bool pendingDestroy;
		[NonSerialized] string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.SceneComponents().Where(type.IsInstanceOfType).ToArray<Object>();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent) go = go.transform.parent.gameObject;
			go.dontDestroy = true;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public override string name { get { return go.name; } set { go.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool active = true, dontDestroy;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			return c;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value) { Engine.SetActive(this, value); }

		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

		public T GetComponent<T>() where T : class
		{
			return components.FirstOrDefault(c => !c.destroyed && c is T) as T;
		}

		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return Engine.Subtree(this).Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		/// <summary>Calls the method on every component of this object, enabled or not.</summary>
		public void SendMessage(string methodName)
		{
			foreach (var mb in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(mb, methodName);
		}

		/// <summary>
		/// Only exact name matches count here, so a path with slashes finds nothing unless some
		/// object's name is literally that path; Unity's Find walks such a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }

		/// <summary>
		/// A tag no object carries gives null in this stub, and any string can be set as a tag.
		/// Unity throws for a tag that is not defined in its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }
	}

	public sealed class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform _parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (!(_parent is null)) _parent.children.Remove(this);
				_parent = value;
				if (!(value is null)) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			// World position here ignores every parent's localScale. In Unity a scaled parent
			// stretches its children's offsets.
			get { return _parent is null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent is null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.magnitude > 0) rotation = Quaternion.LookRotation(direction);
		}
	}
}
