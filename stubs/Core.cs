// Stand-in for Unity's objects, components and frame: only the members that the project calls.
// Engine is the stand-in's own hook for the host: it runs each behaviour's Start once, as Unity's
// frame does, advances the clock for delayed Destroy, and clears the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal float destroyAt = -1;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Copies a GameObject with its components into the scene.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.layer = source.layer;
			copy.transform.position = source.transform.position;
			foreach (Component c in source.components)
				if (!(c is Transform))
					copy.components.Add(c.CopyTo(copy));
			return copy;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			if (t > 0)
			{
				obj.destroyAt = Engine.time + t;
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Engine.scene.Remove(go);
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			obj.destroyed = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.scene)
			{
				T found = go.GetComponent<T>();
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			return components.Find(c => c is T) as T;
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.Find(go => go.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		internal Component CopyTo(GameObject go)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = go;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward;

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.identity;
				m.m03 = position.x;
				m.m13 = position.y;
				m.m23 = position.z;
				return m;
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static float time;

		/// <summary>Runs Start once on each behaviour not yet started, then advances the clock.</summary>
		public static void Frame(float deltaTime = 0)
		{
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.started)
						continue;
					b.started = true;
					MethodInfo start = b.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (start != null)
						start.Invoke(b, null);
				}
			time += deltaTime;
			foreach (GameObject go in scene.ToArray())
				if (go.destroyAt >= 0 && go.destroyAt <= time)
					Object.Destroy(go);
		}

		/// <summary>Destroys every object of the scene, as loading a new scene does.</summary>
		public static void NewScene()
		{
			foreach (GameObject go in scene.ToArray())
				Object.Destroy(go);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Resources
	{
		private static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Registers an asset under its path; an asset is not part of the scene.</summary>
		public static void Add(string path, Object asset)
		{
			Engine.scene.Remove(asset as GameObject);
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(GameObject));
		}

		/// <summary>The asset registered under the path, else a blank placeholder of the type.</summary>
		public static Object Load(string path, Type type)
		{
			Object asset;
			if (!assets.TryGetValue(path, out asset))
			{
				asset = type == typeof(GameObject) ? new GameObject(path) : (Object)Activator.CreateInstance(type);
				asset.name = path;
				Add(path, asset);
			}
			return asset;
		}
	}
}
