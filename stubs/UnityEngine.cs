// A plain stand-in of the Unity engine, written for this project: only the types and members that src/ and
// example/ call, so that the game's scripts build and run without Unity. It is not Unity rebuilt: there is no
// drawing, no sound and no real physics, colliders are boxes that do not turn, and rotation is about the
// vertical axis only. Engine.Frame runs one frame as Unity's player loop would.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public enum Space { World, Self }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new Vector2(0, 0);
	public float sqrMagnitude => x * x + y * y;
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
	public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	public override bool Equals(object other) => other is Vector2 v && v == this;
	public override int GetHashCode() => (x, y).GetHashCode();
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 forward => new Vector3(0, 0, 1);
	internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(float f, Vector3 v) => new Vector3(f * v.x, f * v.y, f * v.z);
	public static Vector3 operator *(Vector3 v, float f) => f * v;
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
}

/// <summary>A turn about the vertical axis, in degrees.</summary>
public struct Quaternion { internal float yaw; }

public struct Ray { public Vector3 origin, direction; }
public struct RaycastHit { public Collider collider; }
public struct Touch { public Vector2 position; public TouchPhase phase; }

public static class Mathf {
	public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
}

public static class Random {
	internal static System.Random generator = new System.Random(1);
	public static int Range(int min, int max) => generator.Next(min, max);
	public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
}

public static class Time {
	public static float deltaTime => 0.02f;
	public static float time { get; internal set; }
}

/// <summary>The host sets these for the next frame; the mouse release and the key last that one frame.</summary>
public static class Input {
	public static Vector3 mousePosition;
	public static bool mouseButtonUp;
	public static string keyDown;
	public static Touch[] touches = new Touch[0];
	public static int touchCount => touches.Length;
	public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;
	public static bool GetKeyDown(string name) => keyDown == name;
}

public static class Application {
	public static string loadedLevelName { get; internal set; }
	public static void LoadLevel(string name) => Engine.levelToLoad = name;
}

/// <summary>Kept as "key=value" lines in PlayerPrefs.txt in the working folder.</summary>
public static class PlayerPrefs {
	const string file = "PlayerPrefs.txt";
	static Dictionary<string, int> values;
	static Dictionary<string, int> Values => values ??= File.Exists(file)
		? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
	public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;
	public static void SetInt(string key, int value) { Values[key] = value; Save(); }
	public static void DeleteAll() { Values.Clear(); Save(); }
	static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
}

public static class Physics {
	/// <summary>The nearest collider box that the ray meets within the distance; a miss leaves hit.collider null.</summary>
	public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
		hit = default;
		float best = distance;
		foreach (var c in Engine.Colliders()) {
			Vector3 p = c.transform.position;
			float near = 0, far = best;
			for (int k = 0; k < 3; k++) {
				float o = ray.origin[k], d = ray.direction[k], lo = p[k] - c.size[k] / 2, hi = p[k] + c.size[k] / 2;
				if (d == 0) {
					if (o < lo || o > hi) far = -1;
				} else {
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
			}
			if (near <= far && near < best) {
				best = near;
				hit.collider = c;
			}
		}
		return hit.collider != null;
	}
}

public class Object {
	public string name;

	/// <summary>The object and its children go at the end of the frame, or once the delay has passed.</summary>
	public static void Destroy(GameObject obj, float t = 0) => Engine.doomed.Add((obj, Time.time + t));

	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
		var copy = Engine.Copy(original, null);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}

	public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
}

public sealed class GameObject : Object {
	internal readonly List<Component> components = new();
	internal readonly float born = Time.time;
	internal bool kept;
	public bool active = true;
	public string tag = "Untagged";

	public GameObject(string name) {
		this.name = name;
		AddComponent<Transform>();
		Engine.scene.Add(this);
	}

	public GameObject gameObject => this;
	public Transform transform => (Transform)components[0];
	public Collider collider => GetComponent<Collider>();
	public Animation animation => GetComponent<Animation>();
	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	public void SetActiveRecursively(bool state) {
		active = state;
		foreach (Transform t in transform) t.gameObject.SetActiveRecursively(state);
	}
	public static GameObject FindWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.active && g.tag == tag);
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public Collider collider => gameObject.collider;
	public Animation animation => gameObject.animation;
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public AudioSource audio => GetComponent<AudioSource>();
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

	internal Component CopyTo(GameObject owner) {
		var c = (Component)MemberwiseClone();
		c.gameObject = owner;
		if (c is MonoBehaviour m) m.started = false;
		return c;
	}
}

public class Transform : Component, IEnumerable {
	Transform parentTransform;
	readonly List<Transform> children = new();
	float localYaw;
	public Vector3 localPosition;

	/// <summary>A new parent keeps the world position and turn, as in Unity.</summary>
	public Transform parent {
		get => parentTransform;
		set {
			Vector3 p = position;
			float y = yaw;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			position = p;
			yaw = y;
		}
	}
	float yaw {
		get => (parent == null ? 0 : parent.yaw) + localYaw;
		set => localYaw = value - (parent == null ? 0 : parent.yaw);
	}
	public Vector3 position {
		get => parent == null ? localPosition : parent.position + parent.TransformDirection(localPosition);
		set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.yaw);
	}
	public Quaternion rotation {
		get => new Quaternion { yaw = yaw };
		set => yaw = value.yaw;
	}
	public Vector3 forward {
		get => TransformDirection(Vector3.forward);
		set { if (value.x != 0 || value.z != 0) yaw = (float)(System.Math.Atan2(value.x, value.z) * 180 / System.Math.PI); }
	}
	public Vector3 localEulerAngles {
		get => new Vector3(0, localYaw, 0);
		set => localYaw = value.y;
	}
	public void Translate(Vector3 v) => Translate(v, Space.Self);
	public void Translate(Vector3 v, Space space) => position = position + (space == Space.World ? v : TransformDirection(v));
	public void Rotate(float x, float y, float z) => localYaw += y;
	public Vector3 TransformDirection(Vector3 v) => Turn(v, yaw);
	public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

	static Vector3 Turn(Vector3 v, float degrees) {
		double r = degrees * System.Math.PI / 180;
		float c = (float)System.Math.Cos(r), s = (float)System.Math.Sin(r);
		return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

/// <summary>Start, Update, LateUpdate, OnTriggerEnter and OnDestroy are found by name on each script, as Unity does.</summary>
public class MonoBehaviour : Behaviour {
	internal bool started;
	public void Invoke(string method, float time) => InvokeRepeating(method, time, -1);
	public void InvokeRepeating(string method, float time, float repeatRate) => Engine.calls.Add(new Engine.Call { owner = this, method = method, at = Time.time + time, repeat = repeatRate });
	/// <summary>Runs to the first yield at once, then resumes once a frame after the Updates.</summary>
	public void StartCoroutine(IEnumerator routine) {
		if (routine.MoveNext()) Engine.routines.Add((this, routine));
	}
	public static void print(object message) => System.Console.WriteLine(message);

	internal void Send(string message, params object[] args) {
		var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		try {
			m?.Invoke(this, args);
		} catch (TargetInvocationException e) {
			// Unity logs a script's exception and goes on with the frame.
			System.Console.Error.WriteLine(e.InnerException);
		}
	}
}

public class Camera : Behaviour {
	public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
	/// <summary>Screen pixel (x, y) is the camera's position plus (x, y, 0), looking along +z.</summary>
	public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = transform.position + new Vector3(p.x, p.y, 0), direction = Vector3.forward };
}

/// <summary>A box of the given size around its object's position.</summary>
public class Collider : Component {
	public Vector3 size = new Vector3(1, 1, 1);
}

public class Rigidbody : Component {
	public Vector3 force;
	public void AddForce(Vector3 f) => force = force + f;
}

public class Animation : Behaviour {
	public bool isPlaying;
	public void Play() => isPlaying = true;
	public void Stop() => isPlaying = false;
}

public class AudioClip : Object { }

public class AudioSource : Behaviour {
	public bool isPlaying;
	public void Play() => isPlaying = true;
	public void Stop() => isPlaying = false;
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
}

/// <summary>Alive for duration seconds from its object's creation.</summary>
public class ParticleSystem : Component {
	public float duration = 1;
	public bool IsAlive() => Time.time < gameObject.born + duration;
}

/// <summary>The stand-in's own part: the scene, the host's scene loader, and the frame.</summary>
public static class Engine {
	internal class Call { public MonoBehaviour owner; public string method; public float at, repeat; }

	/// <summary>Builds the named scene's objects; the host registers it.</summary>
	public static System.Action<string> loader;
	public static readonly List<GameObject> scene = new();
	internal static readonly List<(GameObject obj, float at)> doomed = new();
	internal static readonly List<Call> calls = new();
	internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new();
	internal static string levelToLoad;
	static HashSet<(Collider, Collider)> touching = new();
	static int frames;

	/// <summary>A fresh start, as entering play mode: no objects, time 0, the random numbers from the same seed,
	/// and the scripts' static fields back to their defaults. PlayerPrefs stay.</summary>
	public static void Reset() {
		scene.Clear(); doomed.Clear(); calls.Clear(); routines.Clear(); touching.Clear();
		levelToLoad = null;
		Time.time = frames = 0;
		Random.generator = new System.Random(1);
		Input.touches = new Touch[0];
		foreach (var type in System.AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Engine).Assembly.GetName().Name))
				.SelectMany(a => a.GetTypes()).Where(t => t.IsSubclassOf(typeof(MonoBehaviour))))
			foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsInitOnly && !f.IsLiteral))
				f.SetValue(null, f.FieldType.IsValueType ? System.Activator.CreateInstance(f.FieldType) : null);
	}

	/// <summary>Keeps a prefab out of the scene, as Unity keeps prefabs: it gets no messages and is only copied.</summary>
	public static GameObject Prefab(GameObject g) {
		scene.Remove(g);
		foreach (Transform t in g.transform) Prefab(t.gameObject);
		return g;
	}

	/// <summary>Runs one frame; true when a scene was loaded at its end.</summary>
	public static bool Frame() {
		var scripts = scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		bool Live(MonoBehaviour b) => b.enabled && b.gameObject.active && scene.Contains(b.gameObject);
		foreach (var b in scripts.Where(b => !b.started && Live(b))) {
			b.started = true;
			b.Send("Start");
		}
		foreach (var b in scripts) if (b.started && Live(b)) b.Send("Update");
		foreach (var c in calls.Where(c => c.at <= Time.time + 0.001f).ToArray()) {
			if (c.repeat < 0) calls.Remove(c);
			else c.at += c.repeat;
			c.owner.Send(c.method);
		}
		foreach (var r in routines.ToArray()) if (!r.routine.MoveNext()) routines.Remove(r);
		foreach (var b in scripts) if (b.started && Live(b)) b.Send("LateUpdate");
		Triggers();
		foreach (var d in doomed.Where(d => d.at <= Time.time + 0.001f).ToArray()) {
			doomed.Remove(d);
			Remove(d.obj);
		}
		Time.time = ++frames * Time.deltaTime;
		Input.mouseButtonUp = false;
		Input.keyDown = null;
		if (levelToLoad == null) return false;
		var level = levelToLoad;
		levelToLoad = null;
		foreach (var g in scene.Where(g => g.transform.parent == null && !g.kept).ToArray()) Remove(g);
		touching.Clear();
		loader(level);
		Application.loadedLevelName = level;
		return true;
	}

	internal static IEnumerable<Collider> Colliders() => scene.Where(g => g.active).Select(g => g.collider).Where(c => c != null);

	/// <summary>Two boxes that have just come to overlap send OnTriggerEnter to each other's scripts.</summary>
	static void Triggers() {
		var boxes = Colliders().ToArray();
		var now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < boxes.Length; i++)
			for (int j = i + 1; j < boxes.Length; j++) {
				Collider a = boxes[i], b = boxes[j];
				Vector3 pa = a.transform.position, pb = b.transform.position;
				if (Enumerable.Range(0, 3).Any(k => System.Math.Abs(pa[k] - pb[k]) * 2 >= a.size[k] + b.size[k])) continue;
				now.Add((a, b));
				if (touching.Contains((a, b))) continue;
				foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) s.Send("OnTriggerEnter", b);
				foreach (var s in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) s.Send("OnTriggerEnter", a);
			}
		touching = now;
	}

	static void Remove(GameObject g) {
		if (!scene.Remove(g)) return;
		foreach (Transform t in g.transform) Remove(t.gameObject);
		foreach (var b in g.components.OfType<MonoBehaviour>()) b.Send("OnDestroy");
		calls.RemoveAll(c => c.owner.gameObject == g);
		routines.RemoveAll(r => r.owner.gameObject == g);
		g.transform.parent = null;
	}

	internal static GameObject Copy(GameObject original, Transform parent) {
		var g = new GameObject(original.name) { tag = original.tag, active = original.active };
		g.transform.parent = parent;
		g.transform.localPosition = original.transform.localPosition;
		g.transform.localEulerAngles = original.transform.localEulerAngles;
		foreach (var c in original.components.Skip(1)) g.components.Add(c.CopyTo(g));
		foreach (Transform t in original.transform) Copy(t.gameObject, g.transform);
		return g;
	}
}
}
