// Stand-in for the Unity engine (UnityEngine): objects, components, their life cycle and the
// services that src/ calls, no renderer. Host is the engine's own side, which example/ and the
// tests drive: scenes, prefabs, one frame at a time, touches, app pause and quit, a reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;
	internal bool destroyed;
	internal virtual bool alive { get { return !destroyed; } }

	// A destroyed object equals null and is false, as in Unity.
	public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.alive; }
	public static bool operator ==(Object a, Object b) { return (!a && !b) || (a && ReferenceEquals(a, b)); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public override bool Equals(object o) { return base.Equals(o); }
	public override int GetHashCode() { return base.GetHashCode(); }

	/// <summary>
	/// Only a prefab built from a host recipe can be copied here, and the copy is a fresh run of
	/// that recipe, so later changes to the original are not carried over. Unity clones any object
	/// as it stands.
	/// </summary>
	public static T Instantiate<T>(T original) where T : Object {
		GameObject prefab = original as GameObject ?? ((Component)(Object)original).gameObject;
		if (prefab.recipe == null) throw new InvalidOperationException(prefab.name + " is not a prefab");
		GameObject copy = prefab.recipe();
		return original is Component ? (T)(Object)copy.GetComponent(original.GetType()) : (T)(Object)copy;
	}
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject copy = (GameObject)Instantiate<Object>(original);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}
	// Takes effect at the end of the frame.
	public static void Destroy(Object o) {
		// Destroying a component does nothing in this stub, whereas Unity removes that component.
		if (o is GameObject) Host.dying.Add((GameObject)o);
	}
	public static void DontDestroyOnLoad(Object o) {
		if (!o) return;
		Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
		while (t.parent != null) t = t.parent;
		t.gameObject.kept = true;
	}
}

public class GameObject : Object {
	internal static List<GameObject> scene = new List<GameObject>();
	internal List<Component> components = new List<Component>();
	internal Func<GameObject> recipe;
	internal bool kept, inScene;
	bool active = true;
	public Transform transform;

	public GameObject(string name) {
		this.name = name;
		inScene = Host.building == 0;
		if (inScene) scene.Add(this);
		AddComponent<Transform>();
	}
	public GameObject gameObject { get { return this; } }
	public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	/// <summary>
	/// Unlike Unity, this stub sends no OnEnable or OnDisable when the state changes.
	/// </summary>
	public void SetActive(bool value) { active = value; }

	public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
	public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
	// Adding a RectTransform replaces the Transform, as in Unity.
	public T AddComponent<T>() where T : Component, new() {
		T c = new T();
		c.gameObject = this;
		if (c is Transform) {
			Transform parent = transform == null ? null : transform.parent;
			if (transform != null) transform.parent = null;
			components.Remove(transform);
			components.Insert(0, c);
			transform = c as Transform;
			transform.parent = parent;
		} else {
			components.Add(c);
		}
		// Awake runs at once here, even on an inactive object, while Unity holds Awake back until
		// the object first becomes active.
		if (inScene && c is MonoBehaviour) Host.Added(c as MonoBehaviour);
		return c;
	}
	public static GameObject Find(string name) {
		return scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}
	public void SendMessage(string methodName, object value = null) {
		// A message that no component handles is dropped silently here, whereas Unity's default
		// SendMessage logs an error.
		foreach (Component c in components.ToArray()) Host.Call(c, methodName, value);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	internal override bool alive { get { return !destroyed && gameObject.alive; } }
	public Transform transform { get { return gameObject.transform; } }
	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal List<IEnumerator> coroutines = new List<IEnumerator>();
	// Runs at once up to the first yield, then one step a frame.
	public void StartCoroutine(IEnumerator routine) {
		// What the routine yields is ignored, so every yield waits one frame; Unity honours waits
		// such as WaitForSeconds.
		if (routine.MoveNext()) coroutines.Add(routine);
	}
}

public class Transform : Component {
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Vector3 localScale = Vector3.one;
	// Kept, not applied to positions.
	public Quaternion rotation = Quaternion.identity;

	// Setting the parent keeps the world position and scale.
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 worldPosition = position, worldScale = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			position = worldPosition;
			localScale = Divide(worldScale, value == null ? Vector3.one : value.lossyScale);
		}
	}
	public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
	public Vector3 position {
		get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
		set { localPosition = parent == null ? value : Divide(value - parent.position, parent.lossyScale); }
	}
	public Vector3 TransformPoint(Vector3 point) { return position + Vector3.Scale(lossyScale, point); }
	public void Rotate(Vector3 eulers) { rotation = Quaternion.Euler(rotation.eulerAngles + eulers); }
	public Transform Find(string childName) { return children.FirstOrDefault(t => t.gameObject.name == childName); }
	static Vector3 Divide(Vector3 a, Vector3 b) {
		return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}
}

public class RectTransform : Transform {
	public Rect rect;
	public Vector2 offsetMin, offsetMax;
}

public class HideInInspector : Attribute {}
public class AddComponentMenu : Attribute {
	public AddComponentMenu(string menuName) {}
}

public class Sprite : Object {}

public class Material {
	public Color color = Color.white;
}

public class Renderer : Component {
	public bool enabled = true;
	public Material material = new Material();
	// Sprites are one world unit square.
	public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
}

public class SpriteRenderer : Renderer {
	public Sprite sprite;
	public Color color = Color.white;
	public int sortingOrder;
	public string sortingLayerName;
}

public class Resources {
	static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	// The prefab that the host registered under the path.
	public static Object Load(string path) { return Host.Prefab(path); }
	// Missing art: a blank placeholder named by the path, the same one each time.
	public static T Load<T>(string path) where T : Sprite {
		if (!sprites.ContainsKey(path)) sprites[path] = new Sprite { name = path };
		return (T)sprites[path];
	}
}

public class AudioClip : Object {}

public class AudioSource : Behaviour {
	public bool playOnAwake = true;
	public AudioClip clip;
	public void PlayOneShot(AudioClip clip) {
		if (enabled) Console.WriteLine("sound: " + clip.name);
	}
	public void Play() { PlayOneShot(clip); }
}

public class Collider : Component {}

public class BoxCollider : Collider {
	public Vector3 size;
}

public class BoxCollider2D : Component {
	/// <summary>
	/// These bounds come from the transform alone and ignore the collider's size and offset, unlike
	/// Unity's.
	/// </summary>
	public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
}

public struct Ray {
	public Vector3 origin;
}

public struct RaycastHit {
	public Collider collider;
}

public static class Physics {
	// The BoxCollider under the point, seen along the view.
	public static bool Raycast(Ray ray, out RaycastHit hit) {
		hit = new RaycastHit();
		// Depth, rotation and the collider's centre are ignored, and the first active object in
		// scene order wins, not the nearest hit that Unity reports.
		foreach (GameObject o in GameObject.scene.Where(o => o.activeInHierarchy)) {
			BoxCollider box = o.GetComponent<BoxCollider>();
			if (box == null) continue;
			Vector3 half = Vector3.Scale(box.size, o.transform.lossyScale) * 0.5f, d = ray.origin - o.transform.position;
			if (Mathf.Abs(d.x) <= Mathf.Abs(half.x) && Mathf.Abs(d.y) <= Mathf.Abs(half.y)) {
				hit.collider = box;
				return true;
			}
		}
		return false;
	}
}

public class Camera : Behaviour {
	public float orthographicSize = 5;
	public static Camera main {
		// This stub takes the first active camera, not the one tagged MainCamera as Unity does.
		get { return GameObject.scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
	}
	float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }
	/// <summary>
	/// This stub treats the camera as orthographic, ignores the input z and always returns z 0,
	/// whereas Unity uses z as the distance from the camera.
	/// </summary>
	public Vector3 ScreenToWorldPoint(Vector3 point) {
		Vector3 p = transform.position;
		return new Vector3(p.x + (point.x - Screen.width / 2f) * UnitsPerPixel, p.y + (point.y - Screen.height / 2f) * UnitsPerPixel, 0);
	}
	public Vector3 WorldToScreenPoint(Vector3 point) {
		Vector3 d = point - transform.position;
		return new Vector3(Screen.width / 2f + d.x / UnitsPerPixel, Screen.height / 2f + d.y / UnitsPerPixel, 0);
	}
	public Ray ScreenPointToRay(Vector3 point) { return new Ray { origin = ScreenToWorldPoint(point) }; }
}

public enum TouchPhase { Began, Moved, Ended }

public struct Touch {
	public TouchPhase phase;
	public Vector2 position;
}

public static class Input {
	public static Touch[] touches = new Touch[0];
}

public static class Time {
	public static float deltaTime;
}

public static class Screen {
	public static int width = 720, height = 1280;
}

public static class Application {
	public static string loadedLevelName, persistentDataPath = ".";
	public static int targetFrameRate;
	// At the end of the frame.
	public static void LoadLevel(string name) { Host.levelToLoad = name; }
	public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
	public static void Quit() {
		Host.Broadcast("OnApplicationQuit", null);
		Host.quit = true;
	}
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
}

public class ParticleSystem : Component {
	public float startDelay;
	/// <summary>
	/// Play does nothing in this stub.
	/// </summary>
	public void Play() {}
}

public class Animator : Behaviour {
	// Set by the scene: a bool whose animation ends in an event, and that event's method.
	public Dictionary<string, string> events = new Dictionary<string, string>();
	public void SetBool(string name, bool value) {
		if (value && events.ContainsKey(name)) Host.later.Add(() => gameObject.SendMessage(events[name]));
	}
}

// The sign-in and leaderboard service: a stand-in that signs in at once and keeps the best score
// of each board.
public static class Social {
	public static LocalUser localUser = new LocalUser();
	internal static Dictionary<string, long> scores = new Dictionary<string, long>();
	public static void ReportScore(long score, string board, Action<bool> callback) {
		if (!scores.ContainsKey(board) || score > scores[board]) scores[board] = score;
		callback(true);
	}
	public static void ShowLeaderboardUI() {
		Console.WriteLine("leaderboard:" + string.Concat(scores.Select(s => " " + s.Key + "=" + s.Value)));
	}
	public class LocalUser {
		public bool authenticated;
		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			callback(true);
		}
	}
}

// The engine's own side, for example/ and the tests.
public static class Host {
	static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	static Dictionary<string, Func<GameObject>> recipes = new Dictionary<string, Func<GameObject>>();
	static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
	static List<MonoBehaviour> starting = new List<MonoBehaviour>();
	internal static List<GameObject> dying = new List<GameObject>();
	internal static List<Action> later = new List<Action>();
	internal static int building;
	internal static string levelToLoad;
	public static bool quit;

	public static void RegisterScene(string name, Action build) { scenes[name] = build; }
	public static void RegisterPrefab(string path, Func<GameObject> recipe) { recipes[path] = recipe; }
	public static IEnumerable<GameObject> Objects { get { return GameObject.scene.Where(o => o.activeInHierarchy); } }

	public static void LoadScene(string name) {
		Application.loadedLevelName = name;
		scenes[name]();
	}

	// The prefab's own object is built on first use and kept out of the scene.
	internal static GameObject Prefab(string path) {
		if (!prefabs.ContainsKey(path) && recipes.ContainsKey(path)) {
			building++;
			try {
				prefabs[path] = recipes[path]();
				prefabs[path].recipe = recipes[path];
			} finally {
				building--;
			}
		}
		return prefabs.ContainsKey(path) ? prefabs[path] : null;
	}

	internal static void Added(MonoBehaviour m) {
		Call(m, "Awake", null);
		starting.Add(m);
	}

	// One frame: events due, Start, Update, coroutines, then destroys and a level load.
	public static void Frame(float deltaTime = 1 / 60f, params Touch[] touches) {
		Time.deltaTime = deltaTime;
		Input.touches = touches;
		Action[] due = later.ToArray();
		later.Clear();
		foreach (Action a in due) a();
		List<MonoBehaviour> ready;
		while ((ready = starting.Where(m => !m || m.gameObject.activeInHierarchy).ToList()).Count > 0) {
			starting.RemoveAll(ready.Contains);
			foreach (MonoBehaviour m in ready) if (m) Call(m, "Start", null);
		}
		MonoBehaviour[] live = GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
		foreach (MonoBehaviour m in live) if (m && m.enabled && m.gameObject.activeInHierarchy) Call(m, "Update", null);
		foreach (MonoBehaviour m in live) {
			foreach (IEnumerator routine in m.coroutines.ToArray()) {
				if (m && !routine.MoveNext()) m.coroutines.Remove(routine);
			}
		}
		while (dying.Count > 0) {
			GameObject o = dying[0];
			dying.RemoveAt(0);
			DestroyNow(o);
		}
		if (levelToLoad != null) {
			string level = levelToLoad;
			levelToLoad = null;
			foreach (GameObject o in GameObject.scene.Where(o => o.transform.parent == null && !o.kept).ToArray()) DestroyNow(o);
			LoadScene(level);
		}
	}

	public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

	// Clears every object, prefab and service between tests; registrations stay.
	public static void Reset() {
		while (GameObject.scene.Count > 0) DestroyNow(GameObject.scene[0]);
		prefabs.Clear();
		starting.Clear();
		dying.Clear();
		later.Clear();
		levelToLoad = null;
		quit = false;
		Social.scores.Clear();
		Social.localUser.authenticated = false;
		Soomla.Store.SoomlaStore.catalogue = null;
		Soomla.Store.StoreEvents.OnMarketPurchase = null;
		Soomla.Store.StoreEvents.OnMarketPurchaseCancelled = null;
		Soomla.Store.StoreEvents.OnSoomlaStoreInitialized = null;
	}

	internal static void Broadcast(string method, object value) {
		foreach (GameObject o in Objects.ToArray()) o.SendMessage(method, value);
	}

	static void DestroyNow(GameObject o) {
		if (o.destroyed) return;
		foreach (Transform child in o.transform.children.ToArray()) DestroyNow(child.gameObject);
		foreach (Component c in o.components) Call(c, "OnDestroy", null);
		o.destroyed = true;
		GameObject.scene.Remove(o);
		if (o.transform.parent != null) o.transform.parent.children.Remove(o.transform);
	}

	// Calls a method by name, private or public, passing the value only where it takes one.
	internal static void Call(object target, string name, object value) {
		Type type = target.GetType();
		string key = type.FullName + "." + name;
		if (!methods.ContainsKey(key)) {
			List<MethodInfo> found = new List<MethodInfo>();
			for (Type t = type; t != null && found.Count == 0; t = t.BaseType) {
				found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
			}
			methods[key] = found.ToArray();
		}
		foreach (MethodInfo m in methods[key]) {
			try {
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return;
		}
	}
}

}
