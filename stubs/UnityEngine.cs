// Stand-in for the Unity engine (namespace UnityEngine): a plain object tree with components,
// messages, coroutines, frames, scenes and prefs, so that the game's scripts run without Unity.
// Engine is what the start drives it with. It prints one short line for each change a player
// would see or hear. No rendering, physics or sound: only the state that the scripts read.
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
		public virtual string name { get; set; }
		internal bool destroyed;

		internal Object Copy() { return (Object)MemberwiseClone(); }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static T Instantiate<T>(T original) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var clone = Engine.Spawn(original as GameObject ?? ((Component)(Object)original).gameObject, position, rotation);
			return original is GameObject ? (T)(Object)clone : (T)(Object)clone.GetComponent(original.GetType());
		}

		// Unlike DestroyImmediate, Destroy takes effect at the end of the frame.
		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
		public static void DestroyImmediate(Object obj) { Engine.Remove(obj); }
		public static void DontDestroyOnLoad(Object target) { (target as GameObject ?? ((Component)target).gameObject).kept = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;

		/// <summary>
		/// RectTransform among the types replaces the plain Transform, as for Unity's UI objects.
		/// </summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity; only a change to active in the
		/// hierarchy wakes the tree again.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool wasActive = activeInHierarchy;
			active = value;
			Engine.Log((value ? "shown " : "hidden ") + name);
			if (!wasActive && activeInHierarchy)
				Engine.Wake(this);
		}

		T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			var component = Attach((T)Activator.CreateInstance(typeof(T), true));
			if (activeInHierarchy && Engine.objects.Contains(this))
				Engine.Wake(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

		public void SendMessage(string methodName, object value = null)
		{
			// A message that no method handles is dropped silently here, unlike Unity's default,
			// which logs an error for a missing receiver.
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Send(behaviour, methodName, value == null ? new object[0] : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public virtual bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.Step(new Engine.Routine { owner = this, steps = routine });
			return new Coroutine();
		}

		public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == this); }
	}

	public class Coroutine { }
	public class Camera : Behaviour { public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } } }
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>
		/// Values are only stored; there is no state machine or animation, unlike Unity's Animator.
		/// </summary>
		public void SetBool(string name, bool value) { bools[name] = value; }
	}
	/// <summary>
	/// With no physics, colliders never raise OnTriggerEnter by themselves, unlike Unity; the
	/// start's trigger command sends it.
	/// </summary>
	public class Collider : Behaviour { }
	public class SphereCollider : Collider { }
	public class Renderer : Behaviour { public Material material; }
	public class Rigidbody2D : Component { public bool simulated; }
	public enum ForceMode { Acceleration }

	/// <summary>
	/// No gravity, drag or collisions, unlike Unity: velocity changes only through AddRelativeForce
	/// and moves the body on fixed steps.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>
		/// Called in Acceleration mode only, which ignores mass. The stand-in's bodies keep their
		/// spawn axes, so the relative force is taken on the world's axes.
		/// </summary>
		public void AddRelativeForce(Vector3 force, ForceMode mode) { velocity = velocity + force * Time.fixedDeltaTime; }
	}

	public class Transform : Component
	{
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, eulerAngles;

		/// <summary>
		/// A new parent keeps the world position, as Unity's does.
		/// </summary>
		public Transform parent
		{
			get { return up; }
			set
			{
				var keep = position;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = keep;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// World position is the parent's position plus the local offset, ignoring the parent's
		/// rotation and scale, unlike Unity.
		/// </summary>
		public Vector3 position { get { return up == null ? localPosition : up.position + localPosition; } set { localPosition = up == null ? value : value - up.position; } }
		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
		public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }
		/// <summary>
		/// Adds each angle to the stored Euler angles modulo 360, unlike Unity, which composes the
		/// turn as a rotation in local space.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360); }
		internal IEnumerable<GameObject> Tree() { return new[] { gameObject }.Concat(children.SelectMany(c => c.Tree())); }
	}

	public class RectTransform : Transform { public Vector2 offsetMax, offsetMin; }

	public class Material : Object
	{
		public Texture mainTexture;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) { floats[name] = value; }
	}
	public class Texture : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1, pitch = 1;

		/// <summary>
		/// Logs a line instead of playing any sound.
		/// </summary>
		public void Play() { Engine.Log(name + " plays " + clip?.name + (mute || volume == 0 ? " (silent)" : "")); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal int scene;
		internal double doneAt;
		public bool allowSceneActivation, isDone;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }
	}

	/// <summary>
	/// Kept as Euler angles: nothing here turns vectors by it.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	public static class Time
	{
		internal static double now;
		static float scale = 1;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;

		public static float timeScale
		{
			get { return scale; }
			set
			{
				if (scale != value)
					Engine.Log("time scale " + value);
				scale = value;
			}
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	/// <summary>
	/// Kept in a file in the working folder, written by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> All
		{
			get
			{
				return prefs ??= File.Exists(FileName)
					? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
		}

		public static int GetInt(string key, int defaultValue) { return All.TryGetValue(key, out var value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { All[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(FileName, All.Select(p => p.Key + "=" + p.Value));
			Engine.Log("prefs saved");
		}
	}

	public static class RenderSettings
	{
		static Material sky;

		public static Material skybox
		{
			get { return sky; }
			set
			{
				if (sky != value)
					Engine.Log("skybox " + value?.name);
				sky = value;
			}
		}
	}

	public static class Application
	{
		public static void OpenURL(string url) { Engine.Log("open " + url); }

		public static void Quit()
		{
			Engine.Log("quit");
			Engine.quit = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed values that never change, unlike Unity's, which follow the window.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	/// <summary>
	/// The engine's part: the running scene's objects, frames, messages, coroutines and scene loads.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double until;
			public int frame;
		}

		public const float FrameTime = 0.05f;
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		public static bool quit;
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Object> doomed = new List<Object>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static double realTime;
		internal static AsyncOperation loadingScene;
		static Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int frameCount, nextScene = -1;
		static bool building;
		static double fixedTime;

		public static void Log(string line)
		{
			if (!building)
				Console.WriteLine(line);
		}

		public static void AddScene(int buildIndex, string name, Action build) { scenes[buildIndex] = (name, build); }
		internal static void Load(int buildIndex) { nextScene = buildIndex; }

		/// <summary>
		/// Takes a tree built for the scene out of it, as an asset that `spawn` and Instantiate copy.
		/// </summary>
		public static GameObject Prefab(GameObject root)
		{
			objects.RemoveAll(root.transform.Tree().Contains);
			return prefabs[root.name] = root;
		}

		public static GameObject Find(string name) { return GameObject.Find(name) ?? objects.FirstOrDefault(g => g.name == name); }

		public static void Press(KeyCode key) { keys.Add(key); }

		public static void Frame()
		{
			frameCount++;
			realTime += FrameTime;
			if (loadingScene != null && realTime >= loadingScene.doneAt)
			{
				loadingScene.isDone = true;
				nextScene = loadingScene.scene;
				loadingScene = null;
			}
			if (nextScene >= 0)
				BuildScene();
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (var behaviour in Running().Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
			{
				SendAll("FixedUpdate");
				foreach (var body in objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null))
					body.transform.position = body.transform.position + body.velocity * Time.fixedDeltaTime;
			}
			SendAll("Update");
			foreach (var routine in routines.ToList())
			{
				if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
					routines.Remove(routine);
				else if (frameCount > routine.frame && Time.now >= routine.until && routines.Remove(routine))
					Step(routine);
			}
			SendAll("LateUpdate");
			keys.Clear();
			foreach (var obj in doomed.ToList())
				Remove(obj);
			doomed.Clear();
		}

		/// <summary>
		/// Every object but those kept by DontDestroyOnLoad goes, then the scene is built, woken and
		/// started on this frame.
		/// </summary>
		static void BuildScene()
		{
			var scene = scenes[nextScene];
			nextScene = -1;
			foreach (var obj in objects.Where(g => !Root(g).kept).ToList())
				Remove(obj, false);
			prefabs.Clear();
			building = true;
			scene.build();
			building = false;
			Log("scene " + scene.name + " loaded");
			foreach (var obj in objects.Where(g => g.active && g.transform.parent == null).ToList())
				Wake(obj);
		}

		static GameObject Root(GameObject obj) { return obj.transform.parent == null ? obj : Root(obj.transform.parent.gameObject); }

		static List<MonoBehaviour> Running()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static void SendAll(string message)
		{
			foreach (var behaviour in Running().Where(b => b.started && !b.destroyed))
				Send(behaviour, message);
		}

		/// <summary>
		/// Awake and OnEnable for each component of the tree that is now active, once awake.
		/// </summary>
		internal static void Wake(GameObject root)
		{
			if (!objects.Contains(root))
				return;
			foreach (var obj in root.transform.Tree().Where(g => g.activeInHierarchy).ToList())
				foreach (var component in obj.components.ToList())
					Wake(component);
		}

		internal static void Wake(Component component)
		{
			if (building)
				return;
			if (!component.awoken)
			{
				component.awoken = true;
				Send(component, "Awake");
			}
			if (!(component is Behaviour behaviour) || behaviour.enabled)
				Send(component, "OnEnable");
		}

		/// <summary>
		/// Copies the whole tree and points the copy's references to parts of the original at the
		/// copy's own parts.
		/// </summary>
		internal static GameObject Spawn(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			var clone = Copy(original, copies);
			clone.name = original.name + "(Clone)";
			clone.transform.parent = null;
			clone.transform.SetPositionAndRotation(position, rotation);
			foreach (var component in copies.Values.OfType<Component>())
				for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(component, Relink(field.GetValue(component), copies));
			Log("spawned " + clone.name);
			if (clone.active)
				Wake(clone);
			return clone;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
		{
			var clone = (GameObject)original.Copy();
			copies[original] = clone;
			clone.components = new List<Component>();
			foreach (var component in original.components)
			{
				var copy = (Component)(copies[component] = component.Copy());
				copy.gameObject = clone;
				copy.awoken = copy.started = false;
				clone.components.Add(copy);
			}
			clone.transform = (Transform)copies[original.transform];
			clone.transform.children = original.transform.children.Select(c => Copy(c.gameObject, copies).transform).ToList();
			objects.Add(clone);
			return clone;
		}

		static object Relink(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object obj && copies.TryGetValue(obj, out var copy))
				return copy;
			if (!(value is Object[] array))
				return value;
			var relinked = (Object[])array.Clone();
			for (int i = 0; i < relinked.Length; i++)
				relinked[i] = (Object)Relink(relinked[i], copies);
			return relinked;
		}

		internal static void Remove(Object obj, bool announce = true)
		{
			if (obj == null)
				return;
			var component = obj as Component;
			if (component != null && !(component is Transform))
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			var root = obj as GameObject ?? component.gameObject;
			if (announce)
				Log("destroyed " + root.name);
			foreach (var gone in root.transform.Tree().ToList())
			{
				gone.destroyed = true;
				gone.components.ForEach(c => c.destroyed = true);
				objects.Remove(gone);
			}
			root.transform.parent?.children.Remove(root.transform);
		}

		internal static void Step(Routine routine)
		{
			try
			{
				if (!routine.steps.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Log("error in " + routine.owner.GetType().Name + ": " + e.Message);
				return;
			}
			routine.until = Time.now + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
			routine.frame = frameCount;
			routines.Add(routine);
		}

		/// <summary>
		/// Calls a message by name on a component, where it has one; an error is printed and the
		/// frame goes on, as in Unity.
		/// </summary>
		internal static void Send(Component component, string message, params object[] args)
		{
			var key = (component.GetType(), message, args.Length);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
			try
			{
				method?.Invoke(component, args);
			}
			catch (TargetInvocationException e)
			{
				Log("error in " + key.Item1.Name + "." + message + ": " + e.InnerException.Message);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.Load(sceneBuildIndex); }

		/// <summary>
		/// Finishes after two seconds, so that the loading screen is seen.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			// allowSceneActivation is ignored: Unity holds a load while it is false, but here the
			// scene switches after two seconds regardless, and there is no progress value.
			return Engine.loadingScene = new AsyncOperation { scene = sceneBuildIndex, doneAt = Engine.realTime + 2 };
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public override bool enabled
		{
			get { return base.enabled; }
			set
			{
				if (base.enabled != value)
					Engine.Log(name + (value ? " on" : " off"));
				base.enabled = value;
			}
		}
	}

	public class Text : Graphic
	{
		string shown;

		public string text
		{
			get { return shown; }
			set
			{
				if (shown != value)
					Engine.Log(name + " text \"" + value + "\"");
				shown = value;
			}
		}
	}

	public class Image : Graphic
	{
		Sprite shown;

		public Sprite sprite
		{
			get { return shown; }
			set
			{
				if (shown != value)
					Engine.Log(name + " sprite " + value?.name);
				shown = value;
			}
		}
	}

	public class Slider : Behaviour
	{
		float current;
		public float maxValue = 1;

		/// <summary>
		/// Unlike Unity's Slider, the value is not clamped to maxValue, and there is no minValue.
		/// </summary>
		public float value
		{
			get { return current; }
			set
			{
				if (current != value)
					Engine.Log(name + " value " + value + "/" + maxValue);
				current = value;
			}
		}
	}

	/// <summary>
	/// Unlike Unity's Button, there is no onClick list, so only interactable is kept.
	/// </summary>
	public class Button : Behaviour
	{
		bool isInteractable = true;

		public bool interactable
		{
			get { return isInteractable; }
			set
			{
				if (isInteractable != value)
					Engine.Log(name + (value ? " enabled" : " disabled"));
				isInteractable = value;
			}
		}
	}
}
