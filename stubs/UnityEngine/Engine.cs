// Stand-in for the Unity engine: input, time, assets, levels and the frame loop, with the little the host
// program needs to drive them (building scenes, registering assets, pressing keys, stepping frames, a text dump).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public enum KeyCode
	{
		Return, Space, P,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button7,
		Joystick2Button0, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button7,
		Joystick3Button0, Joystick3Button1, Joystick3Button2, Joystick3Button3, Joystick3Button7,
		Joystick4Button0, Joystick4Button1, Joystick4Button2, Joystick4Button3, Joystick4Button7
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.pressed.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			return Engine.axes.TryGetValue(axisName, out float value) ? value : 0;
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			// Every frame lasts exactly 1/60 s here, whereas Unity measures the real frame time.
			get { return 1f / 60f; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load<Object>(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			return LoadAll<T>(path).FirstOrDefault();
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Engine.assets.TryGetValue(path, out List<Object> found) ? found.OfType<T>().ToArray() : new T[0];
		}
	}

	public static class Engine
	{
		private class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
		}

		private static readonly List<GameObject> scene = new List<GameObject>();
		private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		private static readonly List<Invocation> invocations = new List<Invocation>();
		private static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
		private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		private static double time;
		internal static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string pendingLevel;

		public static void AddToScene(GameObject root)
		{
			scene.Add(root);
			foreach (Transform child in root.transform) AddToScene(child.gameObject);
		}

		public static void RegisterAsset(string path, Object asset)
		{
			if (!assets.ContainsKey(path)) assets[path] = new List<Object>();
			assets[path].Add(asset);
		}

		public static void RegisterLevel(string name, Action build)
		{
			levels[name] = build;
		}

		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}

		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		public static void Step()
		{
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				scene.Clear();
				invocations.Clear();
				destroyed.Clear();
				contacts.Clear();
				levels[level]();
				Console.WriteLine("Loaded level " + level);
			}
			time += Time.deltaTime;
			List<MonoBehaviour> behaviours = Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy)) Send(behaviour, "Update");
			foreach (Invocation call in invocations.Where(i => i.due <= time + 1e-6).ToList())
			{
				if (call.rate < 0) invocations.Remove(call);
				else call.due += call.rate;
				Send(call.target, call.method);
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy)) Send(behaviour, "LateUpdate");
			// Physics runs after LateUpdate in this stub, so trigger and collision messages arrive
			// late in the frame. In Unity they come in the physics step, before Update.
			Physics();
			foreach (GameObject gameObject in destroyed)
			{
				gameObject.transform.parent?.children.Remove(gameObject.transform);
				Remove(gameObject);
			}
			destroyed.Clear();
			invocations.RemoveAll(i => !scene.Contains(i.target.gameObject));
			pressed.Clear();
		}

		public static string Dump()
		{
			StringBuilder text = new StringBuilder();
			foreach (GameObject root in scene.Where(g => g.transform.parent == null)) Describe(root, string.Empty, text);
			return text.ToString();
		}

		internal static IEnumerable<GameObject> Active()
		{
			return scene.Where(g => g.activeInHierarchy).ToList();
		}

		internal static GameObject Clone(GameObject original)
		{
			GameObject clone = Copy(original);
			clone.name = original.name + "(Clone)";
			AddToScene(clone);
			return clone;
		}

		internal static void Destroy(GameObject gameObject)
		{
			if (gameObject != null) destroyed.Add(gameObject);
		}

		internal static void Schedule(MonoBehaviour target, string method, float delay, float rate)
		{
			invocations.Add(new Invocation { target = target, method = method, due = time + delay, rate = rate });
		}

		private static GameObject Copy(GameObject original)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			foreach (Component component in original.components.Skip(1))
			{
				Component clone = component.Copy();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Transform child in original.transform) Copy(child.gameObject).transform.parent = copy.transform;
			return copy;
		}

		private static void Remove(GameObject gameObject)
		{
			scene.Remove(gameObject);
			foreach (Transform child in gameObject.transform) Remove(child.gameObject);
		}

		private static void Physics()
		{
			foreach (Rigidbody2D body in Active().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
			{
				// Velocity is only integrated. There is no gravity and no drag, unlike a default
				// Unity Rigidbody2D, which falls under gravity.
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			List<Collider2D> colliders = Active().Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();
			HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
			// Every pair of active colliders is tested as circles of the given radius, even when
			// neither has a Rigidbody2D. Unity ignores pairs without a body and uses each
			// collider's real shape.
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Vector2 a = colliders[i].transform.position;
					Vector2 b = colliders[j].transform.position;
					if (new Vector2(a.x - b.x, a.y - b.y).magnitude < colliders[i].radius + colliders[j].radius) touching.Add((colliders[i], colliders[j]));
				}
			}
			foreach ((Collider2D a, Collider2D b) in touching.Where(p => !contacts.Contains(p))) Contact(a, b, true);
			foreach ((Collider2D a, Collider2D b) in contacts.Where(p => !touching.Contains(p))) Contact(a, b, false);
			contacts = touching;
		}

		private static void Contact(Collider2D a, Collider2D b, bool enter)
		{
			if (a.isTrigger || b.isTrigger)
			{
				string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
				Message(a.gameObject, message, b);
				Message(b.gameObject, message, a);
			}
			else if (enter)
			{
				// Non-trigger contacts never push the bodies apart, and only the enter message is
				// sent. Unity separates such bodies and also sends OnCollisionStay2D and
				// OnCollisionExit2D.
				Message(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
				Message(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
			}
		}

		private static void Message(GameObject gameObject, string message, object argument)
		{
			if (!gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, argument);
		}

		private static void Send(MonoBehaviour target, string message, params object[] arguments)
		{
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}

		private static void Describe(GameObject gameObject, string indent, StringBuilder text)
		{
			if (!gameObject.activeSelf) return;
			text.Append(indent + gameObject.name + " [" + gameObject.tag + "] at " + gameObject.transform.position);
			SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
			if (renderer != null) text.Append(" sprite " + (renderer.sprite == null ? "none" : renderer.sprite.name) + " colour " + renderer.color);
			Text label = gameObject.GetComponent<Text>();
			if (label != null) text.Append(" text \"" + label.text + "\"");
			Animator animator = gameObject.GetComponent<Animator>();
			if (animator != null) text.Append(" animator " + animator);
			text.AppendLine();
			foreach (Transform child in gameObject.transform) Describe(child.gameObject, indent + "  ", text);
		}
	}
}
