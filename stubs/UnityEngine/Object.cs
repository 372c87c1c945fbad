// Stand-in for the Unity engine (not Unity's code): objects, components, behaviours and the
// hierarchy, written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal int id = ++lastId;
		static int lastId;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.toDestroy.Add(obj);
		}

		/// <summary>Clones the object's whole GameObject with its children; references inside the
		/// clone are pointed at the clone's own parts.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, map, null);
			foreach (KeyValuePair<Object, Object> part in map)
				if (part.Value is Component && !(part.Value is Transform)) CopyFields(part.Key, part.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.roots.Add(copy);
			return map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map, Transform parent)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, map, copy.transform);
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
					object value = f.GetValue(from);
					Object part = value as Object;
					f.SetValue(to, part != null && map.ContainsKey(part) ? map[part] : value);
				}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = (Transform)Add(new Transform());
			if (inScene) Engine.roots.Add(this);
		}

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (GameObject o in Engine.Tree(this)) foreach (Component c in o.components) if (c is T) found.Add(c as T);
			return found.ToArray();
		}

		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>Active objects only, as in Unity.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject o in Engine.Objects()) if (o.name == name) return o;
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine { public IEnumerator steps; public string method; public float at, every; public int frame; }
		[NonSerialized] List<Routine> routines = new List<Routine>();
		[NonSerialized] internal bool started;

		public void StartCoroutine(IEnumerator steps)
		{
			Routine r = new Routine { steps = steps };
			if (Step(r)) routines.Add(r);
		}

		public void StartCoroutine(string method)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}

		public void Invoke(string method, float time) { InvokeRepeating(method, time, 0); }

		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			routines.Add(new Routine { method = method, at = Engine.clock + time, every = repeatRate, frame = -1 });
		}

		public void CancelInvoke(string method) { routines.RemoveAll(r => r.method == method); }

		bool Step(Routine r)
		{
			if (!r.steps.MoveNext()) return false;
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.at = Engine.clock + (wait != null ? wait.seconds : 0);
			r.frame = Engine.frame;
			return true;
		}

		/// <summary>Runs the coroutines and invokes that are due, in scaled time.</summary>
		internal void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r) || Engine.clock < r.at || Engine.frame <= r.frame) continue;
				if (r.method == null) { if (!Step(r)) routines.Remove(r); continue; }
				if (r.every > 0) r.at += r.every; else routines.Remove(r);
				r.frame = Engine.frame;
				Engine.Call(this, r.method, null);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		/// <summary>Children follow their parent's position (rotation is not passed down).</summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 at = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else Engine.roots.Add(gameObject);
				position = at;
			}
		}

		public Vector3 right
		{
			get { Quaternion q = rotation; return new Vector3(1 - 2 * (q.y * q.y + q.z * q.z), 2 * (q.x * q.y + q.w * q.z), 2 * (q.x * q.z - q.w * q.y)); }
		}

		/// <summary>
		/// Only a direct child whose name matches exactly is found, while Unity also accepts a
		/// slash-separated path to a deeper child.
		/// </summary>
		public Transform FindChild(string name)
		{
			foreach (Transform child in children) if (child.name == name) return child;
			return null;
		}

		/// <summary>
		/// Only the z angle is applied and the x and y angles are ignored, whereas Unity rotates
		/// about all three axes.
		/// </summary>
		public void Rotate(Vector3 eulerAngles)
		{
			rotation = rotation * Quaternion.AngleAxis(eulerAngles.z, Vector3.forward);
		}
	}
}
