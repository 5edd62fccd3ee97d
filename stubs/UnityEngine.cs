// Stand-in for the Unity engine, not Unity itself: only the engine members that this project's code
// calls, plus what a host (the example or a test) drives by hand: Engine.Step runs one frame, and
// Screen, Input.touches and Application.platform are set by the host. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		
		public static implicit operator bool(Object target)
		{
			return target != null && !target.destroyed;
		}
		
		/// <summary>
		/// Only the marked object is kept: LoadLevel still destroys its children, whereas Unity
		/// keeps the whole hierarchy under a kept root.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			(target is Component ? ((Component)target).gameObject : (GameObject)target).kept = true;
		}
	}
	
	public class GameObject : Object
	{
		/// <summary>
		/// Every object of the loaded scene, in creation order.
		/// </summary>
		internal static readonly List<GameObject> all = new List<GameObject>();
		public readonly List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool active = true;
		internal bool kept;
		
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}
		
		internal bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		
		/// <summary>
		/// Takes a rooted path such as "/UI/BtnPause" and, as in Unity, finds only active objects.
		/// </summary>
		public static GameObject Find(string path)
		{
			Transform found = null;
			foreach (string part in path.TrimStart('/').Split('/'))
			{
				found = all.Select(o => o.transform).FirstOrDefault(t => t.parent == found && t.gameObject.name == part && t.gameObject.active);
				if (found == null)
					return null;
			}
			return found.gameObject;
		}
		
		public static GameObject FindWithTag(string tag)
		{
			// A tag that no active object carries gives null here even if the tag was never
			// defined; Unity throws for an undefined tag.
			return all.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
		
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Awake runs at once even on an inactive object, unlike Unity, which waits until the
			// object is first active.
			Engine.Call(component, "Awake");
			return component;
		}
		
		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}
		
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (GameObject child in all.Where(o => o.transform.parent == transform).ToList())
				child.SetActiveRecursively(state);
		}
		
		public void SendMessage(string methodName)
		{
			// A message that no behaviour takes is dropped silently; Unity's default requires a
			// receiver and logs an error.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(behaviour, methodName);
		}
		
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(behaviour, methodName, value);
		}
		
		internal void Destroy()
		{
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			all.Remove(this);
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		
		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}
	
	public class MonoBehaviour : Component
	{
		internal bool started;
		
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
		}
	}
	
	/// <summary>
	/// Not a Unity type: the host's frame loop.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		
		/// <summary>
		/// One frame: Start once for each active behaviour, then Update, then the Invoke calls that
		/// are due in scaled time.
		/// </summary>
		public static void Step(float seconds = 1f / 60)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				if (behaviour && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour && behaviour.started && behaviour.gameObject.activeInHierarchy)
					Call(behaviour, "Update");
			}
			foreach (var due in invokes.Where(i => i.Item3 <= Time.time).ToList())
			{
				invokes.Remove(due);
				if (due.Item1)
					Call(due.Item1, due.Item2);
			}
		}
		
		/// <summary>
		/// Calls a message method, public or not, as Unity does; a behaviour without it is skipped.
		/// </summary>
		internal static void Call(object target, string methodName, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method != null)
				method.Invoke(target, args);
		}
	}
	
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		
		public Vector3 position
		{
			// Adds parent offsets only and ignores the parents' rotation and scale, unlike Unity's
			// world position.
			get { return parent == null ? localPosition : parent.position + localPosition; }
		}
	}
	
	public class Collider : Component
	{
	}
	
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size;
	}
	
	public class Rigidbody : Component
	{
	}
	
	public class Camera : Component
	{
		public float orthographicSize;
	}
	
	public class HideInInspector : Attribute
	{
	}
	
	public struct Vector2
	{
		public float x;
		public float y;
		public static Vector2 one { get { return new Vector2(1, 1); } }
		
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
		
		public static Vector2 operator *(Vector2 vector, float factor)
		{
			return new Vector2(vector.x * factor, vector.y * factor);
		}
		
		public static implicit operator Vector2(Vector3 vector)
		{
			return new Vector2(vector.x, vector.y);
		}
	}
	
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}
	
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
	
	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);
		
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}
	
	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static int sleepTimeout;
	}
	
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
	
	public static class Time
	{
		public static float timeScale = 1;
		public static float time;
		public static float deltaTime;
		public static float unscaledDeltaTime;
	}
	
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
	
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}
	
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
	}
	
	public enum RuntimePlatform
	{
		LinuxPlayer,
		IPhonePlayer,
		Android
	}
	
	public static class Application
	{
		public static RuntimePlatform platform;
		public static string loadedLevelName;
		
		/// <summary>
		/// Scenes are not files here: loading destroys every object not kept by DontDestroyOnLoad.
		/// </summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject gameObject in GameObject.all.Where(o => !o.kept).ToList())
				gameObject.Destroy();
			loadedLevelName = name;
		}
	}
	
	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory for one run only; Unity stores PlayerPrefs on disk across runs.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		
		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}
		
		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}
	
	public static class Resources
	{
		/// <summary>
		/// "Audio/x" gives a clip named x when a file Resources/Audio/x.* lies beside the program.
		/// </summary>
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			return Directory.Exists(folder) && Directory.GetFiles(folder, name + ".*").Length > 0 ? new AudioClip { name = name } : null;
		}
		
		public static void UnloadAsset(Object asset)
		{
			asset.destroyed = true;
		}
	}
	
	public class AudioClip : Object
	{
	}
	
	public class AudioSource : Component
	{
		/// <summary>
		/// Not a Unity member: every clip played by any source, one-shots included, in order.
		/// </summary>
		public static readonly List<AudioClip> heard = new List<AudioClip>();
		public float volume = 1;
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		
		public void Play()
		{
			isPlaying = true;
			heard.Add(clip);
		}
		
		public void PlayOneShot(AudioClip clip)
		{
			heard.Add(clip);
		}
		
		public void Stop()
		{
			isPlaying = false;
		}
		
		public void Pause()
		{
			isPlaying = false;
		}
	}
	
	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
