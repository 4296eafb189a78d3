// A plain stand-in for the game engine, written from this project's scripts alone: it keeps the
// level's objects, sends them the engine's messages frame by frame and feeds them the mouse that the
// host (example/) sets. It draws nothing and has no physics solver: a Collider is a circle in x, y.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 left => new Vector3(-1, 0, 0);
	public static Vector3 right => new Vector3(1, 0, 0);
	public static Vector3 down => new Vector3(0, -1, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	/// <summary>
	/// Each component is compared exactly. Unity's == treats vectors a tiny distance apart as
	/// equal, so values with float error differ here.
	/// </summary>
	public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object other) => other is Vector3 && this == (Vector3)other;
	public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode();
	/// <summary>
	/// Two decimals and no z, while Unity's string includes z.
	/// </summary>
	public override string ToString() => "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")";
}

public struct Quaternion {
	public static Quaternion identity => new Quaternion();
}

// Nothing is drawn, so colours and places are not kept.
public struct Color {
	public Color(float r, float g, float b) { }
}

public struct Rect {
	public Rect(float x, float y, float width, float height) { }
}

public class GUIStyleState {
	public Color textColor;
}

public class GUIStyle {
	public GUIStyleState normal = new GUIStyleState();
	public int fontSize;
}

public static class GUI {
	public static void Label(Rect position, string text, GUIStyle style) { Engine.labels.Add(text); }
}

public static class Time {
	/// <summary>
	/// This is fixed, so every frame is 0.02 s. In Unity it is measured for each frame.
	/// </summary>
	public static float deltaTime = 0.02f;
	public static int frameCount;
}

public static class Screen {
	public static int width = 800, height = 480;
	public static bool fullScreen;
	/// <summary>
	/// Width and height are ignored, and Screen.width and height stay 800 by 480. Unity applies
	/// them.
	/// </summary>
	public static void SetResolution(int width, int height, bool fullscreen) { fullScreen = fullscreen; }
}

public static class Input {
	// Set by the host: the mouse in screen pixels and its left button, now and the frame before.
	public static Vector3 mousePosition;
	public static bool held, wasHeld;
	public static bool GetMouseButton(int button) => button == 0 && held;
	public static bool GetMouseButtonUp(int button) => button == 0 && wasHeld && !held;
}

public class Camera {
	public static Camera main = new Camera();
	// 100 pixels a unit, the screen's centre at the origin, the camera at z -10.
	public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x / 100 - 4, position.y / 100 - 2.4f, position.z - 10);
}

public static class Application {
	public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
	public static string loadedLevelName, next;
	public static bool quit;
	public static void LoadLevel(string name) { next = name; }
	public static void Quit() { quit = true; }
}

public static class Random {
	static System.Random random = new System.Random();
	/// <summary>
	/// NextDouble is below 1, so max itself never comes. Unity's float Range can return max.
	/// </summary>
	public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Object {
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		int from = Engine.objects.Count;
		GameObject copy = Copy((GameObject)original);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		Engine.Wake(from);
		return copy;
	}

	static GameObject Copy(GameObject original) {
		GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
		copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
		copy.components.ForEach(c => c.gameObject = copy);
		copy.transform = copy.GetComponent<Transform>();
		copy.transform.children = new List<Transform>();
		foreach (Transform child in original.transform.children) {
			Copy(child.gameObject).transform.parent = copy.transform;
		}
		return copy;
	}

	// The object leaves with its children at the end of the frame.
	public static void Destroy(Object obj) { Engine.dead.Add((GameObject)obj); }
}

public class GameObject : Object {
	public string name, tag = "Untagged";
	public bool activeSelf = true;
	public Transform transform;
	public List<Component> components = new List<Component>();

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}
	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public void SetActive(bool value) { activeSelf = value; }
	public T AddComponent<T>() where T : Component, new() {
		T component = new T();
		component.gameObject = this;
		components.Add(component);
		return component;
	}
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	/// <summary>
	/// A tag no object has gives null here. Unity throws for a tag that is not defined.
	/// </summary>
	public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string name => gameObject.name;
	public string tag => gameObject.tag;
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component {
	Transform up;
	public List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Quaternion rotation;
	public Transform parent {
		get => up;
		// Setting null throws NullReferenceException here, which Unity allows. The old parent also
		// keeps this child in its list.
		set { up = value; value.children.Add(this); }
	}
	public Vector3 position {
		get => parent == null ? localPosition : parent.position + localPosition;
		set => localPosition = parent == null ? value : value - parent.position;
	}
	/// <summary>
	/// This is fixed and ignores rotation. Unity's turns with the object.
	/// </summary>
	public Vector3 forward => new Vector3(0, 0, 1);
	public void Translate(Vector3 translation) { position += translation; }
}

public class Collider : Component {
	public float radius = 0.3f;
}

public class Rigidbody : Component {
	public Vector3 velocity;
}

public class GUIText : Component {
	public string text;
}

public class MonoBehaviour : Component {
	internal bool started;
	/// <summary>
	/// This writes to standard output, while Unity sends it to its log.
	/// </summary>
	public static void print(object message) { Console.WriteLine(message); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) {
		Engine.waits.Add(new Engine.Wait { owner = this, method = methodName, due = Engine.now + time, rate = repeatRate });
	}
	public void CancelInvoke() { Engine.waits.RemoveAll(w => w.owner == this && w.method != null); }
	public void CancelInvoke(string methodName) { Engine.waits.RemoveAll(w => w.owner == this && w.method == methodName); }
	// Runs at once to the first yield, as the engine does.
	public void StartCoroutine(IEnumerator routine) {
		Engine.Wait wait = new Engine.Wait { owner = this, routine = routine };
		if (Engine.Step(wait)) Engine.waits.Add(wait);
	}
}

// The host's side: the level's objects, the level builders' start and one frame.
public static class Engine {
	public class Wait {
		public MonoBehaviour owner;
		public string method;
		public IEnumerator routine;
		public double due, rate;
	}
	public static List<GameObject> objects = new List<GameObject>();
	public static List<GameObject> dead = new List<GameObject>();
	public static List<Wait> waits = new List<Wait>();
	public static List<string> labels = new List<string>();
	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
	public static double now => (double)Time.frameCount * Time.deltaTime;

	public static void Load(string name) {
		objects.Clear();
		waits.Clear();
		touching.Clear();
		Application.next = null;
		Application.loadedLevelName = name;
		Application.levels[name]();
		Wake(0);
	}

	public static void Wake(int from) { Send(objects.Skip(from), "Awake"); }

	public static void Frame() {
		Time.frameCount++;
		List<MonoBehaviour> scripts = All<MonoBehaviour>(objects);
		foreach (MonoBehaviour script in scripts.Where(s => !s.started)) {
			script.started = true;
			Call(script, "Start");
		}
		foreach (MonoBehaviour script in scripts) Call(script, "Update");
		foreach (Wait wait in waits.ToList()) {
			while (wait.due <= now + 0.001 && waits.Contains(wait) && wait.owner.gameObject.activeInHierarchy) {
				if (wait.routine != null) {
					if (!Step(wait)) waits.Remove(wait);
				} else {
					wait.due += wait.rate;
					Call(wait.owner, wait.method);
				}
			}
		}
		List<Collider> colliders = All<Collider>(objects);
		HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < colliders.Count; i++) {
			for (int j = i + 1; j < colliders.Count; j++) {
				Collider a = colliders[i], b = colliders[j];
				if (Holds(a.transform.position, b.transform.position, a.radius + b.radius) && overlaps.Add((a, b)) && !touching.Contains((a, b))) {
					Send(new[] { a.gameObject }, "OnTriggerEnter", b);
					Send(new[] { b.gameObject }, "OnTriggerEnter", a);
				}
			}
		}
		touching = overlaps;
		if (Input.held && !Input.wasHeld) {
			Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Send(colliders.Where(c => Holds(c.transform.position, point, c.radius)).Select(c => c.gameObject), "OnMouseDown");
		}
		labels.Clear();
		Send(objects, "OnGUI");
		Input.wasHeld = Input.held;
		objects.RemoveAll(o => dead.Exists(d => Under(o.transform, d.transform)));
		dead.Clear();
		waits.RemoveAll(w => !objects.Contains(w.owner.gameObject));
		if (Application.next != null) Load(Application.next);
	}

	public static bool Step(Wait wait) {
		try {
			if (!wait.routine.MoveNext()) return false;
		} catch (Exception e) {
			Report(wait.owner, e);
			return false;
		}
		WaitForSeconds seconds = wait.routine.Current as WaitForSeconds;
		wait.due = now + (seconds == null ? Time.deltaTime : seconds.seconds);
		return true;
	}

	static List<T> All<T>(IEnumerable<GameObject> from) => from.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

	static bool Holds(Vector3 a, Vector3 b, float radius) =>
		(a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < radius * radius;

	static bool Under(Transform transform, Transform root) =>
		transform == root || transform.parent != null && Under(transform.parent, root);

	static void Send(IEnumerable<GameObject> to, string message, params object[] args) {
		foreach (MonoBehaviour script in All<MonoBehaviour>(to)) Call(script, message, args);
	}

	// Messages are found by name, public or private; an exception is one printed line.
	static void Call(MonoBehaviour script, string message, params object[] args) {
		MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		try {
			if (method != null) method.Invoke(script, args);
		} catch (Exception e) {
			Report(script, e.InnerException ?? e);
		}
	}

	static void Report(MonoBehaviour script, Exception e) {
		Console.Error.WriteLine(script.GetType().Name + ": " + e.GetType().Name + ": " + e.Message);
	}
}
}
