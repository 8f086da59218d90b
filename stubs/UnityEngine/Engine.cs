// A plain stand-in for the Unity engine: time and the frame loop, which the host (a test or the
// example) drives in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float time => (float)Engine.time;
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	/// <summary>
	/// The engine's part, for the host to call. One frame is one physics step of fixedDeltaTime: Awake
	/// and Start for the new scripts, then (while timeScale &gt; 0) FixedUpdate and the physics step,
	/// then Update, the due Invokes and LateUpdate; at the end of the frame the destroys, then a scene
	/// load asked for in the frame.
	/// </summary>
	public static class Engine
	{
		class Invocation
		{
			public MonoBehaviour behaviour;
			public string method;
			public double due;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static double time;
		internal static int activeScene;
		internal static int? sceneToLoad;

		public static int frameCount { get; private set; }

		// The builder of each scene, by build index: it makes the scene's objects
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

		// Clears everything: objects, time, input and scenes
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			destroys.Clear();
			invokes.Clear();
			scenes.Clear();
			Physics2D.Clear();
			Input.Clear();
			time = 0;
			frameCount = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			activeScene = 0;
			sceneToLoad = null;
		}

		// Loads a scene at once: the objects of the scene go and its builder makes the new ones
		public static void Load(int buildIndex)
		{
			foreach (GameObject go in SceneObjects())
				DestroyNow(go);
			Physics2D.Clear();
			activeScene = buildIndex;
			sceneToLoad = null;
			if (scenes.TryGetValue(buildIndex, out Action build))
				build();
		}

		// Takes an object and its children out of the running scene, to be copied by Instantiate
		public static GameObject Prefab(GameObject go)
		{
			go.inScene = false;
			foreach (Transform child in go.transform)
				Prefab(child.gameObject);
			return go;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			StartNew();
			if (Time.timeScale > 0)
			{
				SendAll("FixedUpdate");
				StartNew();
				Physics2D.Step();
				StartNew();
			}
			SendAll("Update");
			if (Time.timeScale > 0)
				RunInvokes();
			SendAll("LateUpdate");

			foreach (var d in destroys.ToArray())
			{
				if (d.due <= time + 1e-6)
				{
					destroys.Remove(d);
					DestroyNow(d.target);
				}
			}
			if (sceneToLoad is int index)
				Load(index);
			behaviours.RemoveAll(b => b.destroyed);
			objects.RemoveAll(go => go.destroyed);
			time += Time.deltaTime;
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && !go.destroyed)
					yield return go;
		}

		internal static void Add(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
		}

		internal static void Add(Component component)
		{
			if (component is MonoBehaviour behaviour)
				behaviours.Add(behaviour);
		}

		static bool Running(MonoBehaviour b) => !b.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy;

		// Awake for the new scripts of active objects, then Start for the enabled ones
		static void StartNew()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (!b.awoken && Running(b))
					{
						b.awoken = any = true;
						Send(b, "Awake");
					}
				}
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.awoken && !b.started && b.enabled && Running(b))
					{
						b.started = any = true;
						Send(b, "Start");
					}
				}
			}
		}

		static void SendAll(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.enabled && Running(b))
					Send(b, message);
		}

		// Sends a trigger message to the scripts of an active object
		internal static void SendTrigger(GameObject go, string message, Collider2D other)
		{
			if (go.destroyed || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed)
					Send(b, message, other);
		}

		// Finds the message by name on the script's type and its base types, private ones included.
		// An exception it throws is written to the error output and the frame goes on.
		static void Send(MonoBehaviour b, string message, object argument = null)
		{
			MethodInfo method = Method(b.GetType(), message, argument == null ? 0 : 1);
			if (method == null)
				return;
			try
			{
				method.Invoke(b, argument == null ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		static MethodInfo Method(Type type, string name, int parameters)
		{
			if (messages.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters)
						found = m;
			return messages[(type, name)] = found;
		}

		internal static void Invoke(MonoBehaviour b, string method, float delay) =>
			invokes.Add(new Invocation { behaviour = b, method = method, due = time + delay });

		internal static void CancelInvoke(MonoBehaviour b, string method) =>
			invokes.RemoveAll(i => i.behaviour == (object)b && i.method == method);

		static void RunInvokes()
		{
			List<Invocation> due = invokes.FindAll(i => i.due <= time + 1e-6);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation i in due)
			{
				// A call before it may have cancelled it
				if (!invokes.Remove(i) || i.behaviour.destroyed)
					continue;
				Send(i.behaviour, i.method);
			}
		}

		internal static void Destroy(Object target, float delay)
		{
			if (target != null)
				destroys.Add((target, time + delay));
		}

		static void DestroyNow(Object target)
		{
			if (target.destroyed)
				return;
			target.destroyed = true;
			if (target is GameObject go)
			{
				foreach (Component c in go.components)
					c.destroyed = true;
				foreach (Transform child in go.transform)
					DestroyNow(child.gameObject);
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (target is Component c)
			{
				c.gameObject.components.Remove(c);
			}
			invokes.RemoveAll(i => i.behaviour.destroyed);
		}

		// A copy of the object with its children and its components' field values; references to
		// objects of the copied tree point into the copy
		internal static GameObject Copy(GameObject source)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			copy.SetActive(true);
			foreach (object clone in map.Values)
				if (clone is Component c && !(c is Transform))
					for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(c, Mapped(f.GetValue(c), map));
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive(source.activeSelf);
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.SetParent(parent);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component clone = (Component)c.Clone();
				if (clone is MonoBehaviour b)
					b.awoken = b.started = false;
				copy.components.Add(clone);
				Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Mapped(object value, Dictionary<object, object> map)
		{
			if (value is Object && map.TryGetValue(value, out object mapped))
				return mapped;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Mapped(copy.GetValue(i), map), i);
				return copy;
			}
			// Lists and dictionaries are the copy's own
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Mapped(item, map));
				return copy;
			}
			if (value is IDictionary dictionary)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry entry in dictionary)
					copy.Add(entry.Key, Mapped(entry.Value, map));
				return copy;
			}
			return value;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		// The load happens at the end of the frame
		public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
	}
}
