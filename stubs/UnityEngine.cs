// Stand-in for the Unity engine: only the members that the game's scripts, the example and the
// tests call. Nothing is drawn and no sound is played: sounds, URLs and web posts are printed as
// lines on standard output. Engine, at the bottom, is the host side that runs frames and taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Destruction takes effect at once, not at the end of the frame as in Unity; a destroyed
		/// GameObject's children stay, and destroying a single component calls no OnDestroy, unlike
		/// Unity.
		/// </summary>
		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			if (obj is Component component) {
				component.gameObject.components.Remove(component);
				return;
			}
			var gameObject = (GameObject)obj;
			Engine.objects.Remove(gameObject);
			foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
				Engine.Call(behaviour, "OnDestroy", null);
		}

		/// <summary>
		/// Unlike Unity, no children are copied, the rotation argument is ignored in favour of the
		/// source's angles, and the copies' Awake is not called; their Start runs on the next Step.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.position = position;
			foreach (var component in source.components.Where(c => !(c is Transform))) {
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
					behaviour.started = false;
				copy.components.Add(clone);
			}
			return copy;
		}

		// This stand-in never loads another scene, so every object already stays.
		public static void DontDestroyOnLoad (Object target)
		{
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is called, as Unity would.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			// Awake runs even when the object is inactive, where Unity would wait until the object
			// is activated.
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour)
				Engine.Call(behaviour, "Awake", null);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(behaviour, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine("error: SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public GUIText guiText { get { return gameObject.guiText; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { behaviour = this, method = methodName, due = Engine.now + time });
		}

		/// <summary>
		/// Whatever the routine yields, Step resumes it once a frame; Unity would honour a yielded
		/// WaitForSeconds.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}

		public static void print (object message)
		{
			Console.WriteLine(message);
		}
	}

	// The parent's rotation and scale are left out of position.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;
		public Transform parent;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void LookAt (Vector3 worldPosition)
		{
			var d = worldPosition - position;
			float degrees = (float)(180 / Math.PI);
			localEulerAngles = new Vector3((float)-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * degrees, (float)Math.Atan2(d.x, d.z) * degrees, 0);
		}
	}

	public class Material
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	// Each force acts as one 0.02 s step on a mass of 1; bodies are not moved.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			var line = transform.position - explosionPosition;
			if (explosionRadius > 0)
				explosionForce *= Math.Max(0, 1 - line.magnitude / explosionRadius);
			velocity = velocity + line * (explosionForce * 0.02f / Math.Max(line.magnitude, 1e-6f));
		}

		// The body's own rotation is left out, so a relative force acts along the world axes.
		public void AddRelativeForce (Vector3 force)
		{
			velocity = velocity + force * 0.02f;
		}

		public void AddTorque (Vector3 torque)
		{
			angularVelocity = angularVelocity + torque * 0.02f;
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				var holder = GameObject.FindGameObjectWithTag("MainCamera");
				return holder ? holder.GetComponent<Camera>() : null;
			}
		}
	}

	public class Texture : Object
	{
		public Texture (string name)
		{
			this.name = name;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString ()
		{
			return FormattableString.Invariant($"({x:0.####}, {y:0.####}, {z:0.####})");
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static int FloorToInt (float f)
		{
			return (int)Math.Floor(f);
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		// The maximum is left out.
		public static int Range (int min, int max)
		{
			return generator.Next(min, max);
		}

		// Both ends can come out.
		public static float Range (float min, float max)
		{
			return min + (max - min) * generator.Next(1 << 24) / (float)((1 << 24) - 1);
		}
	}

	public static class Time
	{
		/// <summary>
		/// The frame time is fixed at 1/60 s and is not scaled by timeScale, unlike Unity's.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int targetFrameRate;
		// Set by the host: the level that is loaded.
		public static int loadedLevel;

		public static void OpenURL (string url)
		{
			Console.WriteLine("url " + url);
		}
	}

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			Console.WriteLine("sound " + clip.name);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear();
		}
	}

	public static class SystemInfo
	{
		public static readonly string deviceName = Environment.MachineName;
		public static readonly string deviceModel = RuntimeInformation.ProcessArchitecture.ToString();
		public static readonly string operatingSystem = RuntimeInformation.OSDescription;
		public static readonly string deviceUniqueIdentifier = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
	}

	public class WWWForm
	{
		internal readonly List<string> fields = new List<string>();

		public void AddField (string fieldName, string value)
		{
			fields.Add(fieldName + "=" + value);
		}
	}

	// Sends nothing over the network: the post is printed and is done at once.
	public class WWW
	{
		public WWW (string url, WWWForm form)
		{
			Console.WriteLine("post " + url + " " + string.Join("&", form.fields));
		}
	}

	// The host side: what the engine itself does to run the scripts.
	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour behaviour;
			public string method;
			public double due;
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static double now;

		// Runs frames of 1/60 s.
		public static void Step (float seconds)
		{
			for (int frame = 0; frame < Math.Round(seconds * 60); frame++) {
				now += 1.0 / 60;
				var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
				foreach (var behaviour in behaviours.Where(b => Live(b) && !b.started)) {
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
				foreach (var behaviour in behaviours.Where(b => Live(b) && b.started))
					Call(behaviour, "Update", null);
				foreach (var pending in invokes.Where(p => p.due <= now + 1e-9 && Live(p.behaviour)).OrderBy(p => p.due).ToList()) {
					invokes.Remove(pending);
					Call(pending.behaviour, pending.method, null);
				}
				foreach (var routine in coroutines.Where(r => Live(r.Key)).ToList())
					if (!routine.Value.MoveNext())
						coroutines.Remove(routine);
			}
		}

		// A tap with a finger: down, up over the object, then the finger leaves it.
		public static void Click (GameObject target)
		{
			if (!target || !target.activeSelf || !target.collider || !target.collider.enabled)
				return;
			target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
		}

		public static void Clear ()
		{
			foreach (var gameObject in objects.ToList())
				Object.Destroy(gameObject);
			invokes.Clear();
			coroutines.Clear();
		}

		static bool Live (MonoBehaviour behaviour)
		{
			return behaviour && behaviour.enabled && behaviour.gameObject.activeSelf && !behaviour.gameObject.destroyed;
		}

		// Calls a method by name, public or not, with the value where it takes one; a method that
		// returns IEnumerator runs as a coroutine. False where the behaviour has no such method.
		internal static bool Call (MonoBehaviour behaviour, string method, object value)
		{
			var found = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (value == null ? 0 : 1));
			if (found == null)
				return false;
			if (found.Invoke(behaviour, value == null ? null : new[] { value }) is IEnumerator routine)
				behaviour.StartCoroutine(routine);
			return true;
		}
	}
}
