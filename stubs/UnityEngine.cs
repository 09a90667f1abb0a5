// Stand-in for the Unity engine: only the members that the project calls, enough to run its scripts
// without the engine. Nothing is drawn or played; PlayerLoop plays the frames.
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		public static T Instantiate<T>(T original) where T : Object
		{
			var c = Copy((GameObject)(Object)original);
			c.name += "(Clone)";
			return (T)(Object)c;
		}
		static GameObject Copy(GameObject g)
		{
			var c = new GameObject(g.name);
			foreach (var t in g.transform.children) Copy(t.gameObject).transform.parent = c.transform;
			return c;
		}
		public static T FindObjectOfType<T>() where T : Object => MonoBehaviour.live.OfType<T>().FirstOrDefault();
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => this.gameObject.transform;
		public T GetComponent<T>() => this.gameObject.GetComponent<T>();
		internal void Call(string method) => this.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal static List<MonoBehaviour> live = new();
		internal bool started;
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new();
		internal bool kept;
		public GameObject(string name)
		{
			this.name = name;
			this.AddComponent<Transform>();
		}
		public Transform transform => (Transform)this.components[0];
		public bool activeSelf { get; private set; } = true;
		public void SetActive(bool value) => this.activeSelf = value;
		public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			this.components.Add(c);
			if (c is MonoBehaviour m) MonoBehaviour.live.Add(m);
			c.Call("Awake");
			return c;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new();
		Transform parentNow;
		public Transform parent
		{
			get => this.parentNow;
			set
			{
				this.parentNow?.children.Remove(this);
				this.parentNow = value;
				value?.children.Add(this);
			}
		}
		public Transform FindChild(string name) => this.children.Find(t => t.gameObject.name == name);
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
	}

	// Plays one frame: Start once for each behaviour that has not started, then Update, for every
	// enabled behaviour on an active object. NewScene drops what DontDestroyOnLoad did not keep.
	public static class PlayerLoop
	{
		public static void Frame()
		{
			var bs = MonoBehaviour.live.Where(b => b.enabled && b.gameObject.activeSelf).ToList();
			foreach (var b in bs.Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			bs.ForEach(b => b.Call("Update"));
		}
		public static void NewScene() => MonoBehaviour.live.RemoveAll(b => !b.gameObject.kept);
	}

	public record struct Vector2(float x, float y);
	public record struct Vector3(float x, float y, float z);
	public class RectTransform
	{
		public Vector2 sizeDelta;
	}
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { }
	}
	public class TextAsset : Object
	{
		public string text;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Time
	{
		public static float deltaTime = 0.1f;
	}

	public static class Application
	{
		public static string persistentDataPath => Environment.CurrentDirectory;
	}

	// Kept as key=value lines in PlayerPrefs.txt in persistentDataPath.
	public static class PlayerPrefs
	{
		static string file => Application.persistentDataPath + "/PlayerPrefs.txt";
		static Dictionary<string, int> all => File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
		public static int GetInt(string key) => all.GetValueOrDefault(key);
		public static void SetInt(string key, int value)
		{
			var d = all;
			d[key] = value;
			File.WriteAllLines(file, d.Select(p => p.Key + "=" + p.Value));
		}
	}

	// Loads from the Resources folder beside the program: a .prefab file gives a blank object with a
	// child for each of its lines, a .json file a TextAsset.
	public static class Resources
	{
		public static Object Load(string path)
		{
			var f = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!File.Exists(f + ".prefab")) return File.Exists(f + ".json") ? new TextAsset { text = File.ReadAllText(f + ".json") } : null;
			var g = new GameObject(Path.GetFileName(path));
			foreach (var child in File.ReadAllLines(f + ".prefab")) new GameObject(child).transform.parent = g.transform;
			return g;
		}
	}

	// Public fields only, as Unity's serializer; the work is System.Text.Json's.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new() { IncludeFields = true };
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj.GetType().GetFields().ToDictionary(f => f.Name, f => f.GetValue(obj)), options);
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			foreach (var p in JsonDocument.Parse(json).RootElement.EnumerateObject())
			{
				var f = objectToOverwrite.GetType().GetField(p.Name);
				f?.SetValue(objectToOverwrite, p.Value.Deserialize(f.FieldType, options));
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public RectTransform rectTransform { get; } = new();
	}
	public class Text : Behaviour
	{
		public string text;
	}
	public class Button : Behaviour
	{
		public bool interactable = true;
		public Action onClick;
		// A tap reaches the listener only while the button is enabled, interactable and active.
		public void Click()
		{
			if (this.enabled && this.interactable && this.gameObject.activeSelf) this.onClick();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// Records each load: the other scenes are not part of this project.
	public static class SceneManager
	{
		public static readonly List<string> loaded = new();
		public static void LoadScene(string sceneName) => loaded.Add(sceneName);
	}
}
