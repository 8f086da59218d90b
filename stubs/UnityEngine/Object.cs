// A plain stand-in for the Unity engine: objects, game objects and their components.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		// Set once the object is destroyed: from then on it equals null
		internal bool destroyed;
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal Object Clone() => (Object)MemberwiseClone();

		// Gone at the end of the frame, after the delay
		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

		// A copy of a game object, or of a component's game object, with its children, in the scene
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			// The copy keeps the source's name and is made active even if the original was
			// inactive, unlike Unity, whose clone has "(Clone)" added to its name and keeps the
			// original's active state.
			GameObject copy = Engine.Copy(source);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
		}

		// The first component of that type on an active object of the scene
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && go.GetComponent(type) is Component c)
					return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		bool active = true;
		// Out of the scene, a prefab only waits to be copied
		internal bool inScene;
		internal readonly List<Component> components = new List<Component>();

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Add(this);
		}

		public GameObject() : this("New Game Object") { }

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is sent here, unlike Unity; Awake and
		/// Start of scripts made active come at the engine's next pass over new scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;

		// Adds first what the component's RequireComponent attributes ask for, as the editor does
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { required.m_Type0, required.m_Type1, required.m_Type2 })
					if (needed != null && GetComponent(needed) == null)
						AddComponent(needed);
			// Awake waits for the engine's next pass over new scripts, unlike Unity, which calls
			// it inside AddComponent when the object is active.
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Engine.Add(component);
			return component;
		}

		// The first component assignable to the type
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && go.name == name)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && go.tag == tag)
					found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// Itself, then its parents
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent(typeof(T)) is Component c)
					return (T)(object)c;
			return default;
		}

		// Itself, then its children, on active objects
		public T GetComponentInChildren<T>() => (T)(object)InChildren(transform, typeof(T));

		static Component InChildren(Transform t, Type type)
		{
			if (!t.gameObject.activeInHierarchy)
				return null;
			if (t.gameObject.GetComponent(type) is Component c)
				return c;
			foreach (Transform child in t)
				if (InChildren(child, type) is Component found)
					return found;
			return null;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Calls the method by name after the delay, in seconds of game time
		public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);

		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Vector3 worldPosition;
		Quaternion worldRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localScale = Vector3.one;

		// In the world; moving a transform moves its children with it
		public Vector3 position
		{
			get => worldPosition;
			set => Shift(value - worldPosition);
		}

		void Shift(Vector3 delta)
		{
			worldPosition += delta;
			foreach (Transform child in children)
				child.Shift(delta);
		}

		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Quaternion rotation
		{
			get => worldRotation;
			// Children keep their world position and rotation, unlike Unity, where turning a
			// parent turns and moves its children with it.
			set => worldRotation = value.Normalized();
		}

		public Vector3 eulerAngles
		{
			get => worldRotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value);
		}

		// The world position is kept
		public void SetParent(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		public int childCount => children.Count;

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		// In the transform's own space
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
	}

	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
