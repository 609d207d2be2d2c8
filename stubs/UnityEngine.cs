// Stand-in for the Unity engine: only the members that touchrace and fanrotation call, plus the frame
// loop (Engine.Frame) and the scene loading that a host needs to run them. Nothing is drawn or heard:
// objects lie at screen points, and a ray hits the collider under its point.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}
	}
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}
	public struct Ray
	{
		public Vector3 origin;
	}
	public struct RaycastHit
	{
		public Collider collider;
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector3 position;
		public TouchPhase phase;
	}
	public enum KeyCode { Escape }
	public enum RuntimePlatform { LinuxPlayer, Android }
	public class GameObject
	{
		// The objects of the loaded scene, in the order they were made.
		public static List<GameObject> scene = new List<GameObject>();
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			scene.Add(this);
		}
		public GameObject gameObject => this;
		public bool activeInHierarchy => this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
		/// behaviours; this stub never does.
		/// </summary>
		public void SetActive(bool value)
		{
			this.activeSelf = value;
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			this.components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}
		public T GetComponent<T>() where T : Component => (T)this.components.Find(c => c is T);
	}
	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => this.gameObject.transform;
		public string tag => this.gameObject.tag;
		public string name => this.gameObject.name;
		public Animation animation => this.GetComponent<Animation>();
		public AudioSource audio => this.GetComponent<AudioSource>();
		public T GetComponent<T>() where T : Component => this.gameObject.GetComponent<T>();
	}
	public class Transform : Component
	{
		private Transform _parent;
		private readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// A plain point that parent moves never change, unlike Unity, where moving a parent
		/// carries its children's positions along with it.
		/// </summary>
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent
		{
			get => this._parent;
			set
			{
				this._parent?.children.Remove(this);
				this._parent = value;
				value?.children.Add(this);
			}
		}
		public int childCount => this.children.Count;
		public Transform GetChild(int index) => this.children[index];
		/// <summary>
		/// Adds the angles to eulerAngles one axis at a time, unlike Unity, which composes the
		/// rotation in local space as a quaternion.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			this.eulerAngles = new Vector3(this.eulerAngles.x + xAngle, this.eulerAngles.y + yAngle, this.eulerAngles.z + zAngle);
		}
	}
	public class Camera : Component
	{
		// Objects lie at screen points, so the ray starts at the point touched.
		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
	}
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1f, 1f, 0f);
	}
	public class TextMesh : Component
	{
		public string text = string.Empty;
	}
	public class SpriteRenderer : Component
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}
	public class AudioClip
	{
		public string name;
	}
	public class AudioSource : Component
	{
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip)
		{
			this.played.Add(clip);
		}
	}
	public class Animation : Component
	{
		public int plays;
		public void Play()
		{
			this.plays++;
		}
	}
	public static class Physics
	{
		// Hits the nearest collider (lowest z) under the ray's point whose object is active in the hierarchy.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			foreach (GameObject o in GameObject.scene)
			{
				Collider collider = o.GetComponent<Collider>();
				Vector3 at = o.transform.position;
				if (collider != null && o.activeInHierarchy && Math.Abs(ray.origin.x - at.x) <= collider.size.x / 2f && Math.Abs(ray.origin.y - at.y) <= collider.size.y / 2f
					&& (hit.collider == null || at.z < hit.collider.transform.position.z))
				{
					hit.collider = collider;
				}
			}
			return hit.collider != null;
		}
	}
	public static class Input
	{
		// Set by the host for one frame.
		public static List<Touch> touches = new List<Touch>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(KeyCode key) => keys.Contains(key);
	}
	public static class PlayerPrefs
	{
		// Kept in memory only.
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int number ? number : 0;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out object value) && value is string text ? text : string.Empty;
	}
	public static class Random
	{
		private static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad;
	}
	public static class Screen
	{
		public static int sleepTimeout = -2;
	}
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1f;
	}
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
	public static class Application
	{
		public static string loadedLevelName;
		public static int loadedLevel;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		// Set by the host: the build list, and what builds a scene of it by name.
		public static string[] levels = new string[0];
		public static Action<string> buildScene;
		public static bool hasQuit;
		internal static string pending;
		public static void LoadLevel(int index) => LoadLevel(levels[index]);
		// Ends the frame; the scene changes once it has ended.
		public static void LoadLevel(string name)
		{
			pending = name;
			if (!Engine.inFrame)
			{
				Engine.LoadPending();
			}
		}
		/// <summary>
		/// Only prints the URL, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
		/// <summary>
		/// Only sets hasQuit and prints, and the host's frames keep running, unlike a Unity player,
		/// which closes.
		/// </summary>
		public static void Quit()
		{
			hasQuit = true;
			Console.WriteLine("quit");
		}
	}
	public class MonoBehaviour : Component
	{
		private class Invoker
		{
			public string method;
			public float wait, rate;
		}
		private class Routine
		{
			public string method;
			public IEnumerator body;
			public float wait;
		}
		internal bool started;
		private readonly List<Invoker> invokes = new List<Invoker>();
		private readonly List<Routine> routines = new List<Routine>();
		internal object Call(string method) => this.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			this.invokes.Add(new Invoker { method = methodName, wait = time, rate = repeatRate });
		}
		public void CancelInvoke()
		{
			this.invokes.Clear();
		}
		public void StartCoroutine(string methodName)
		{
			Routine routine = new Routine { method = methodName, body = (IEnumerator)this.Call(methodName) };
			this.routines.Add(routine);
			this.Resume(routine);
		}
		public void StopCoroutine(string methodName)
		{
			this.routines.RemoveAll(r => r.method == methodName);
		}
		private void Resume(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				this.routines.Remove(routine);
				return;
			}
			routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0f;
		}
		// Runs what is due on scaled time: each invoke at most once a frame, none while time stands still.
		internal void Tick()
		{
			foreach (Invoker invoke in this.invokes.ToArray())
			{
				invoke.wait -= Time.deltaTime;
				if (Time.deltaTime > 0f && invoke.wait <= 0f && this.invokes.Contains(invoke))
				{
					invoke.wait += invoke.rate;
					this.Call(invoke.method);
				}
			}
			foreach (Routine routine in this.routines.ToArray())
			{
				routine.wait -= Time.deltaTime;
				if (routine.wait <= 0f && this.routines.Contains(routine))
				{
					this.Resume(routine);
				}
			}
		}
	}
	// The host's side of the engine: one frame of the loaded scene, and the scene loading it ends with.
	public static class Engine
	{
		internal static bool inFrame;
		public static void Frame(float seconds)
		{
			inFrame = true;
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<MonoBehaviour> behaviours = GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			// Once a behaviour calls LoadLevel, the rest of the behaviours get no Update or Tick
			// this frame, unlike Unity, which finishes the frame before the scene changes.
			foreach (MonoBehaviour behaviour in behaviours.TakeWhile(b => Application.pending == null))
			{
				behaviour.Call("Update");
			}
			foreach (MonoBehaviour behaviour in behaviours.TakeWhile(b => Application.pending == null))
			{
				behaviour.Tick();
			}
			inFrame = false;
			LoadPending();
		}
		internal static void LoadPending()
		{
			if (Application.pending == null)
			{
				return;
			}
			GameObject.scene.Clear();
			Application.loadedLevelName = Application.pending;
			Application.loadedLevel = Array.IndexOf(Application.levels, Application.pending);
			Application.pending = null;
			Time.timeSinceLevelLoad = 0f;
			Application.buildScene(Application.loadedLevelName);
		}
	}
}
