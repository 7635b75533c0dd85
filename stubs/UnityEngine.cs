// A stand-in for the Unity engine, not Unity: only the members that the game's scripts call, and
// Engine, which plays the engine's part for a host (frames, keys, trigger overlap, Invoke, levels).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {

		public float x, y, z;
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public static readonly Vector3 forward = new Vector3(0, 0, 1);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public class Transform {

		public Vector3 position;
		public Vector3 right = new Vector3(1, 0, 0);
		public Vector3 up = Vector3.up;
		public Vector3 forward = Vector3.forward;

		// Moves in the object's own space.
		public void Translate (Vector3 v)
		{
			position = position + right * v.x + up * v.y + forward * v.z;
		}

		// Turns in the object's own space, in degrees, as Unity does: about y, then x, then z.
		public void Rotate (Vector3 eulers)
		{
			Turn(ref forward, ref right, eulers.y);
			Turn(ref up, ref forward, eulers.x);
			Turn(ref right, ref up, eulers.z);
		}

		// Turns a towards b, and b away from a, in the plane of the two.
		static void Turn (ref Vector3 a, ref Vector3 b, float degrees)
		{
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			Vector3 t = a;
			a = a * c + b * s;
			b = b * c + t * -s;
		}
	}

	public class GameObject {

		public string name;
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component {

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Engine.frame + (int)Math.Round(time / Time.deltaTime)));
		}
	}

	// A box of size, centred on its object and square to the world's axes.
	public class Collider : Component {

		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps (Collider o)
		{
			Vector3 a = transform.position, b = o.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x
				&& Math.Abs(a.y - b.y) * 2 < size.y + o.size.y
				&& Math.Abs(a.z - b.z) * 2 < size.z + o.size.z;
		}
	}

	public class AudioClip {

		public string name;
	}

	// Plays nothing aloud: it keeps which clip sounds until Stop.
	public class AudioSource : Behaviour {

		public AudioClip clip { get; private set; }
		public bool isPlaying { get; private set; }

		public void PlayOneShot (AudioClip clip)
		{
			this.clip = clip;
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour {

		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool (string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.GetValueOrDefault(name);
		}
	}

	public enum KeyCode { W, A, D, R, Escape }

	public static class Input {

		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.down.Contains(key);
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return Engine.up.Contains(key);
		}
	}

	public static class Time {

		public static readonly float deltaTime = 0.02f;
	}

	public static class Application {

		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index)
		{
			Engine.levelToLoad = index;
		}

		public static void Quit ()
		{
			Engine.quit = true;
		}
	}

	public static class Engine {

		public static Action<int> levelBuilder;
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static HashSet<KeyCode> down = new(), up = new();
		static HashSet<KeyCode> nextDown = new(), nextUp = new();
		internal static readonly List<(MonoBehaviour behaviour, string method, int frame)> invokes = new();
		internal static int frame, levelToLoad = -1;
		static readonly HashSet<MonoBehaviour> started = new();
		static readonly HashSet<(Collider, Collider)> touching = new();

		// The key is down, or up, in the next frame only.
		public static void KeyDown (KeyCode key)
		{
			nextDown.Add(key);
		}

		public static void KeyUp (KeyCode key)
		{
			nextUp.Add(key);
		}

		// One frame of the player loop: Start, trigger messages, Update, Invoke, then a level load.
		public static void Frame ()
		{
			down = nextDown;
			up = nextUp;
			nextDown = new();
			nextUp = new();
			foreach (MonoBehaviour b in Live().SelectMany(o => o.components.OfType<MonoBehaviour>()))
				if (started.Add(b))
					Call(b, "Start");
			List<Collider> colliders = Live().SelectMany(o => o.components.OfType<Collider>()).ToList();
			foreach (Collider t in colliders.Where(c => c.isTrigger))
				foreach (Collider c in colliders.Where(c => c.gameObject != t.gameObject)) {
					bool now = t.Overlaps(c);
					if (now ? touching.Add((t, c)) : touching.Remove((t, c)))
						Send(t.gameObject, now ? "OnTriggerEnter" : "OnTriggerExit", c);
				}
			foreach (GameObject o in Live())
				Send(o, "Update");
			var due = invokes.Where(i => i.frame <= frame).ToList();
			invokes.RemoveAll(i => i.frame <= frame);
			foreach (var i in due)
				Call(i.behaviour, i.method);
			frame++;
			if (levelToLoad >= 0)
				Load(levelToLoad);
		}

		// Drops the scene's objects and has the host build the level, as Unity loads a scene.
		public static void Load (int level)
		{
			objects.Clear();
			invokes.Clear();
			started.Clear();
			touching.Clear();
			levelToLoad = -1;
			Application.loadedLevel = level;
			if (levelBuilder != null)
				levelBuilder(level);
		}

		static List<GameObject> Live ()
		{
			return objects.Where(o => o.activeSelf).ToList();
		}

		static void Send (GameObject o, string method, params object[] args)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				Call(b, method, args);
		}

		// Finds a script's message by name, private or not, as Unity does.
		static void Call (MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(b, args);
		}
	}
}
