// Stands in for the Unity engine: objects, components and the parent/child hierarchy of a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// a destroyed or missing object tests false
		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

		// copies the original with its children and components into the scene
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Clone(null, position - original.transform.position);
			copy.transform.rotation = rotation;
			return copy;
		}

		// takes effect at the end of the frame
		public static void Destroy(GameObject obj)
		{
			Engine.doomed.Add(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// finds a live scene object by name
		public static GameObject Find(string name) => Engine.scene.Find(obj => obj.name == name);

		internal GameObject Clone(Transform parent, Vector3 offset)
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = components.Select(component => component.Copy(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.position += offset;
			copy.transform.children = new List<Transform>();
			copy.transform.parent = parent;
			Engine.scene.Add(copy);
			foreach (Transform child in transform.children)
				child.gameObject.Clone(copy.transform, offset);
			return copy;
		}

		// takes the object and its children out of the scene
		internal void Remove(bool destroy)
		{
			destroyed = destroy;
			Engine.scene.Remove(this);
			foreach (Transform child in transform.children)
				child.gameObject.Remove(destroy);
		}

		internal void SendMessage(string methodName, params object[] args)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToList())
				behaviour.SendMessage(methodName, args);
		}

		internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		// a copy pointed at another object
		internal Component Copy(GameObject obj)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = obj;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		// runs the routine up to its first yield; the frames resume it
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}

		// Unity calls Start, Update and the rest by name, private or not
		internal void SendMessage(string methodName, params object[] args)
		{
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform m_parent;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				m_parent?.children.Remove(this);
				m_parent = value;
				m_parent?.children.Add(this);
			}
		}

		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		// turns about the object's own axes, z first, then x, then y
		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.AngleAxis(eulers.y, Vector3.up) * Quaternion.AngleAxis(eulers.x, new Vector3(1, 0, 0)) * Quaternion.AngleAxis(eulers.z, Vector3.forward);
		}

		public Transform Find(string name) => children.Find(child => child.gameObject.name == name);
		public Transform FindChild(string name) => Find(name);
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Camera : Component
	{
		public static Camera main => Engine.scene.Select(obj => obj.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
	}

	public class CircleCollider2D : Component
	{
		public float radius = 0.5f;

		// the radius scaled by the object's size
		internal float scaledRadius => radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Material
	{
		public Material(Shader shader)
		{
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	// blank: the game's art is placeholders
	public class Texture2D : Object
	{
	}

	public class GUIStyle
	{
	}

	public class WaitForSeconds
	{
		internal readonly float until;

		public WaitForSeconds(float seconds)
		{
			until = Time.time + seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
