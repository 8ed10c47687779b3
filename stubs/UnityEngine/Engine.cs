// Stands in for the Unity engine: the frame loop that the host drives, time, input and assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// the host's side of the engine: it builds levels, holds keys and runs frames
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool quit;
		internal static string nextLevel;
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<(MonoBehaviour behaviour, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		// an asset for Resources.Load; a prefab leaves the scene
		public static void Asset(Object asset)
		{
			(asset as GameObject)?.Remove(false);
			assets[asset.name] = asset;
		}

		// destroys every object of the scene and builds the level anew
		public static void Load(string name)
		{
			foreach (GameObject obj in scene.ToList())
				obj.Remove(true);
			nextLevel = null;
			levels[name]();
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours())
				if (started.Add(behaviour))
					behaviour.SendMessage("Start");
			Contacts();
			Send("Update");
			// a routine goes on once its wait has passed, and ends with its object
			foreach (var running in routines.ToList())
				if (!running.behaviour.gameObject || Time.time >= ((running.routine.Current as WaitForSeconds)?.until ?? 0))
				{
					routines.Remove(running);
					if (running.behaviour.gameObject)
						Resume(running.behaviour, running.routine);
				}
			GUI.drawn.Clear();
			Send("OnGUI");
			foreach (GameObject obj in doomed)
				obj.Remove(true);
			doomed.Clear();
			started.RemoveWhere(behaviour => !behaviour.gameObject);
			if (nextLevel != null)
				Load(nextLevel);
		}

		internal static void Resume(MonoBehaviour behaviour, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((behaviour, routine));
		}

		// tells both objects of each pair of colliders that starts to overlap in x and y
		static void Contacts()
		{
			List<GameObject> bodies = scene.Where(obj => obj.GetComponent<CircleCollider2D>() != null).ToList();
			var now = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
				{
					GameObject a = bodies[i], b = bodies[j];
					Vector3 gap = a.transform.position - b.transform.position;
					gap.z = 0;
					if (gap.magnitude < a.GetComponent<CircleCollider2D>().scaledRadius + b.GetComponent<CircleCollider2D>().scaledRadius && now.Add((a, b)) && !touching.Contains((a, b)))
					{
						a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
						b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
					}
				}
			touching = now;
		}

		// calls the method on every behaviour that has started
		static void Send(string methodName)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (started.Contains(behaviour))
					behaviour.SendMessage(methodName);
		}

		static List<MonoBehaviour> Behaviours() => scene.SelectMany(obj => obj.behaviours).ToList();
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public enum KeyCode { Space, Escape, A, D, R, S, W, Alpha1, Alpha2, Alpha3, Alpha4, LeftControl }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.assets.GetValueOrDefault(path);
	}

	public static class Application
	{
		// the host ends its run
		public static void Quit()
		{
			Engine.quit = true;
		}

		// at the end of the frame
		public static void LoadLevel(string name)
		{
			Engine.nextLevel = name;
		}
	}

	public static class Screen
	{
		public const int width = 800, height = 600;
	}

	public static class GUI
	{
		// what the frame's OnGUI calls drew, in screen coordinates after clipping
		public static readonly List<(Rect rect, Texture2D image, string text)> drawn = new List<(Rect, Texture2D, string)>();
		static readonly Stack<Rect> groups = new Stack<Rect>();

		// a rectangle of the innermost group, offset into the screen and clipped to the group
		static Rect Place(Rect position)
		{
			Rect group = groups.Count > 0 ? groups.Peek() : new Rect(0, 0, Screen.width, Screen.height);
			float x = Math.Max(group.x, group.x + position.x), y = Math.Max(group.y, group.y + position.y);
			float right = Math.Min(group.x + group.width, group.x + position.x + position.width);
			float bottom = Math.Min(group.y + group.height, group.y + position.y + position.height);
			return new Rect(x, y, Math.Max(0, right - x), Math.Max(0, bottom - y));
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(Place(position));
		}

		public static void EndGroup()
		{
			groups.Pop();
		}

		public static void Box(Rect position, Texture2D image, GUIStyle style)
		{
			drawn.Add((Place(position), image, null));
		}

		public static void Box(Rect position, string text)
		{
			drawn.Add((Place(position), null, text));
		}
	}
}
