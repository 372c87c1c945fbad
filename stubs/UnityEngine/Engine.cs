// Stand-in for the Unity engine (not Unity's code): the frame driver of this stand-in, for the
// example and the tests. It holds the scene, sends the messages Unity sends, runs coroutines and
// invokes in scaled time, and finds the colliders that start or stop touching.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float frameTime = 0.02f;
		/// <summary>Builds the scene of the given name; Application.LoadLevel ends up here.</summary>
		public static Action<string> sceneBuilder;
		/// <summary>The scenes in build order, for Application.LoadLevel(index).</summary>
		public static List<string> scenes = new List<string>();
		/// <summary>Exceptions thrown by the scripts: logged and passed over, as in Unity.</summary>
		public static List<string> errors = new List<string>();
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static float clock;
		internal static int frame;
		internal static string levelToLoad;
		static Dictionary<long, Collider2D[]> contacts = new Dictionary<long, Collider2D[]>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Load(string name)
		{
			roots.Clear();
			toDestroy.Clear();
			contacts.Clear();
			GUI.texts.Clear();
			Application.loadedLevelName = name;
			Application.loadedLevel = scenes.IndexOf(name);
			Time.timeSinceLevelLoad = 0;
			sceneBuilder(name);
		}

		/// <summary>Keeps an object out of the scene, to be instantiated later.</summary>
		public static GameObject Prefab(GameObject o)
		{
			roots.Remove(o);
			return o;
		}

		/// <summary>Every active object of the scene, children after their parent.</summary>
		public static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject root in roots.ToArray()) foreach (GameObject o in Tree(root)) yield return o;
		}

		internal static IEnumerable<GameObject> Tree(GameObject o)
		{
			if (!o.activeSelf) yield break;
			yield return o;
			foreach (Transform child in o.transform.children.ToArray()) foreach (GameObject c in Tree(child.gameObject)) yield return c;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject o in Objects()) foreach (Component c in o.components) if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) found.Add((MonoBehaviour)c);
			return found;
		}

		/// <summary>One frame: Start where due, contacts, Update, coroutines and invokes, OnGUI, the
		/// objects destroyed, then a level load if one was asked for.</summary>
		public static void Step()
		{
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			clock += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours()) if (!b.started) { b.started = true; Call(b, "Start", null); }
			Contacts();
			foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "Update", null);
			foreach (MonoBehaviour b in Behaviours()) b.RunRoutines();
			GUI.texts.Clear();
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnGUI", null);
			foreach (Object o in toDestroy.ToArray()) Remove((GameObject)o);
			toDestroy.Clear();
			Input.fire1 = false;
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime); i++) Step();
		}

		/// <summary>Fire1 down for one frame, and OnMouseDown to the colliders under the mouse.</summary>
		public static void Click()
		{
			Input.fire1 = true;
			foreach (Collider2D c in Physics2D.OverlapCircleAll(Input.mousePosition, 0)) Send(c.gameObject, "OnMouseDown", null);
			Step();
		}

		/// <summary>The scripts destroy whole objects only.</summary>
		static void Remove(GameObject go)
		{
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
			go.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
		}

		internal static List<Collider2D> Colliders()
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (GameObject o in Objects()) foreach (Component c in o.components) if (c is Collider2D && ((Collider2D)c).enabled) found.Add((Collider2D)c);
			return found;
		}

		static void Contacts()
		{
			List<Collider2D> all = Colliders();
			Dictionary<long, Collider2D[]> now = new Dictionary<long, Collider2D[]>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (all[i].gameObject != all[j].gameObject && all[i].Touches(all[j]))
						now[Math.Min(all[i].id, all[j].id) * 1000000L + Math.Max(all[i].id, all[j].id)] = new Collider2D[] { all[i], all[j] };
			foreach (KeyValuePair<long, Collider2D[]> p in now) if (!contacts.ContainsKey(p.Key)) Touched(p.Value[0], p.Value[1], true);
			foreach (KeyValuePair<long, Collider2D[]> p in contacts)
				if (!now.ContainsKey(p.Key) && !p.Value[0].gameObject.destroyed && !p.Value[1].gameObject.destroyed) Touched(p.Value[0], p.Value[1], false);
			contacts = now;
		}

		/// <summary>A trigger on either side makes it a trigger contact.</summary>
		static void Touched(Collider2D a, Collider2D b, bool enter)
		{
			if (a.isTrigger || b.isTrigger)
			{
				string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
				Send(a.gameObject, message, b);
				Send(b.gameObject, message, a);
			}
			else if (enter)
			{
				Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
				Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
			}
		}

		static void Send(GameObject o, string message, object argument)
		{
			foreach (Component c in o.components.ToArray()) if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Call(c, message, argument);
		}

		internal static void Call(Component target, string method, object argument)
		{
			string key = target.GetType().FullName + "." + method;
			if (!methods.ContainsKey(key)) methods[key] = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			MethodInfo m = methods[key];
			if (m == null) return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				errors.Add(target.GetType().Name + "." + method + ": " + e.InnerException);
				Console.Error.WriteLine(errors[errors.Count - 1]);
			}
		}
	}
}
