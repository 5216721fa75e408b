// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the members
// that src/ and example/ call, with a plain player loop that example/ drives frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

		public static void DestroyImmediate(GameObject obj)
		{
			foreach (var child in obj.transform.children.ToArray())
				DestroyImmediate(child.gameObject);
			GameObject.all.Remove(obj);
			obj.destroyed = true;
			foreach (var component in obj.components)
			{
				component.destroyed = true;
				if (component is MonoBehaviour behaviour)
				{
					behaviour.enabled = false;
					behaviour.call("OnDestroy");
				}
			}
		}

		public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

		/// <summary>Active objects only, as in the engine.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
			=> GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);

		/// <summary>Runs Awake, then OnEnable unless Awake destroyed the object.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				behaviour.call("Awake");
				if (behaviour)
					behaviour.enabled = true;
			}
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name => gameObject.name;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	/// <summary>foreach over a Transform yields its children.</summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public void SetParent(Transform parent)
		{
			this.parent = parent;
			parent.children.Add(this);
		}

		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	public class MonoBehaviour : Component
	{
		bool isEnabled;
		internal bool started;

		/// <summary>Switching it runs OnEnable or OnDisable.</summary>
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (value == isEnabled)
					return;
				isEnabled = value;
				call(value ? "OnEnable" : "OnDisable");
			}
		}

		internal bool runs => this && enabled && gameObject.activeInHierarchy;

		public void StartCoroutine(IEnumerator routine) => PlayerLoop.resume(this, routine);

		internal void call(string method)
			=> GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	/// <summary>The engine's frame: Start before a behaviour's first Update, Update, coroutines, then a pending
	/// scene load.</summary>
	public static class PlayerLoop
	{
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

		public static void runFrame()
		{
			var behaviours = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach (var behaviour in behaviours.Where(b => b.runs && !b.started))
			{
				behaviour.started = true;
				behaviour.call("Start");
			}
			foreach (var behaviour in behaviours.Where(b => b.runs))
				behaviour.call("Update");
			foreach (var coroutine in coroutines.Where(c => Time.time >= c.at).ToArray())
			{
				coroutines.Remove(coroutine);
				if (coroutine.owner)
					resume(coroutine.owner, coroutine.routine);
			}
			Time.time += Time.deltaTime;
			Input.keysDown.Clear();
			if (Application.levelToLoad >= 0)
				load(Application.levelToLoad);
		}

		/// <summary>For tests: destroys every object and empties PlayerPrefs, as on a fresh install.</summary>
		public static void reset()
		{
			foreach (var gameObject in GameObject.all.ToArray())
				if (gameObject)
					Object.DestroyImmediate(gameObject);
			coroutines.Clear();
			PlayerPrefs.values.Clear();
			Application.levelToLoad = -1;
		}

		internal static void resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static void load(int level)
		{
			Application.levelToLoad = -1;
			Console.WriteLine("Application.LoadLevel: scene " + level);
			foreach (var gameObject in GameObject.all.ToArray())
				if (gameObject && !gameObject.kept && gameObject.transform.parent == null)
					Object.DestroyImmediate(gameObject);
			Application.loadedLevel = level;
			SceneManagement.SceneManager.sceneBuilder(level);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float deltaTime => 1 / 60f;
	}

	public static class Application
	{
		internal static int levelToLoad = -1;

		/// <summary>A player setting; this value is a placeholder.</summary>
		public static string bundleIdentifier = "com.example.menus";
		public static int loadedLevel { get; internal set; }
		public static event Action quitting;

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(int index) => levelToLoad = index;

		/// <summary>All scenes are local, so every one has streamed.</summary>
		public static float GetStreamProgressForLevel(int levelIndex) => 1;

		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			quitting?.Invoke();
		}
	}

	/// <summary>Ints kept in memory; Save writes them to a file that the next start reads back.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		internal static readonly Dictionary<string, int> values = File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key, defaultValue);
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void Save() => File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>Keys pressed in this frame; the player loop clears them at its end.</summary>
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	/// <summary>No sound file: Play prints which object's sound played.</summary>
	public class AudioSource : Component
	{
		public void Play() => Console.WriteLine("AudioSource.Play: " + name);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The start's hook: builds the objects of a scene when it loads.</summary>
	public static class SceneManager
	{
		public static Action<int> sceneBuilder;
	}
}
