/*
 * A plain stand-in of the Unity engine (namespace UnityEngine) for the game's scripts: only the
 * members they call, doing the real work, with no renderer. Colliders are boxes given by their
 * object's position and the size of its scale. Engine is the host's side: the scene builders, the
 * loaded scene's objects, the held input, the clicked button, what the GUI drew, and Frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static implicit operator bool(Object o) => o is not null;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !ReferenceEquals(a, b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;
		public bool CompareTag(string tag) => this.tag == tag;
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!GetComponent(required.type))
					AddComponent(required.type);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		/// <summary>
		/// A tag that is not defined gives null in this stub (an empty array from
		/// FindGameObjectsWithTag), unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString() => $"({x:0.00}, {y:0.00})";
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		/// <summary>
		/// A zero vector gives NaN components here, while Unity's normalized returns the zero
		/// vector when the magnitude is very small.
		/// </summary>
		public Vector3 normalized => this / magnitude;

		public float this[int axis] {
			get => axis == 0 ? x : axis == 1 ? y : z;
			set {
				if (axis == 0) x = value;
				else if (axis == 1) y = value;
				else z = value;
			}
		}

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && v == this;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";

		// Lands exactly on target once it is within maxDistanceDelta.
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 gap = target - current;
			float distance = gap.magnitude;
			return distance <= maxDistanceDelta || distance == 0 ? target : current + gap / distance * maxDistanceDelta;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			float half = angle * Mathf.Deg2Rad / 2;
			Vector3 v = axis.normalized * (float)Math.Sin(half);
			return new Quaternion { x = v.x, y = v.y, z = v.z, w = (float)Math.Cos(half) };
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Cos(float f) => (float)Math.Cos(f);
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Input {
		/// <summary>
		/// Here the held value comes back at once, and 0 for any unknown name, with GetAxisRaw
		/// giving the same value. Unity smooths GetAxis for keys and throws for an axis not set up
		/// in the input settings.
		/// </summary>
		public static float GetAxis(string axisName) => Engine.held.GetValueOrDefault(axisName);
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);
		public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class GUI {
		public static void Box(Rect position, string text) => Engine.drawn.Add("Box " + text);

		public static bool Button(Rect position, string text) {
			Engine.drawn.Add("Button " + text);
			if (Engine.clicked != text)
				return false;
			Engine.clicked = null;
			return true;
		}
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public static class Application {
		public static int loadedLevel;
		internal static int pending = -1;
		public static void LoadLevel(int index) => pending = index;
		public static void Quit() => Engine.quitAsked = true;
	}

	public class Material : Object {
		private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		private Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
		public void SetTextureScale(string name, Vector2 scale) => scales[name] = scale;
		public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
		public Vector2 GetTextureScale(string name) => scales.GetValueOrDefault(name);
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Skybox : Behaviour {
		public Material material;
	}

	public class Rigidbody : Component {
		public Vector3 position { get => transform.position; set => transform.position = value; }
		/// <summary>
		/// No gravity or forces act on this Rigidbody, and MovePosition sets the position at once,
		/// unlike Unity, which moves it at the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) => this.position = position;
	}

	public class Collider : Component {
		// Boxes that only touch, within this, do not overlap.
		internal const float Skin = 0.001f;
		public bool isTrigger;
		internal HashSet<Collider> inside = new HashSet<Collider>();

		internal float Low(int axis) => transform.position[axis] - Math.Abs(transform.localScale[axis]) / 2;
		internal float High(int axis) => transform.position[axis] + Math.Abs(transform.localScale[axis]) / 2;

		// Whether the two boxes overlap on every axis but skip.
		internal bool Overlaps(Collider other, int skip = -1) {
			for (int axis = 0; axis < 3; axis++)
				if (axis != skip && !(Low(axis) < other.High(axis) - Skin && High(axis) > other.Low(axis) + Skin))
					return false;
			return true;
		}
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider {
		public float slopeLimit = 45;
		public bool isGrounded;

		// Moves one axis at a time, up and down first, stopping at the face of the nearest solid box
		// ahead on that axis; a box that moved into this one pushes it back out.
		public void Move(Vector3 motion) {
			isGrounded = false;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			List<Collider> colliders = Engine.Colliders();
			foreach (int axis in new[] { 1, 0, 2 }) {
				float step = motion[axis];
				if (step == 0)
					continue;
				Collider blocker = null;
				foreach (Collider other in colliders)
					if (other.gameObject != gameObject && !other.isTrigger && Overlaps(other, axis)) {
						float gap = step > 0 ? other.Low(axis) - High(axis) : other.High(axis) - Low(axis);
						float ahead = (other.transform.position[axis] - transform.position[axis]) * step;
						if (ahead > 0 && (step > 0 ? gap < step : gap > step)) {
							step = gap;
							blocker = other;
						}
					}
				Vector3 position = transform.position;
				position[axis] += step;
				transform.position = position;
				if (blocker) {
					Vector3 normal = Vector3.zero;
					normal[axis] = motion[axis] > 0 ? -1 : 1;
					// Overlap tests ignore rotation, so a rotated box blocks as if it were
					// upright, though its rotation still turns the reported normal. Unity collides
					// with the rotated shape.
					hits.Add(new ControllerColliderHit { gameObject = blocker.gameObject, normal = blocker.transform.rotation * normal });
					isGrounded |= axis == 1 && motion.y < 0;
				}
			}
			foreach (ControllerColliderHit hit in hits)
				Engine.Send(gameObject, "OnControllerColliderHit", hit);
		}
	}

	public class ControllerColliderHit {
		public GameObject gameObject;
		public Vector3 normal;
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute {
		public Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}

	public static class Engine {
		public static Action[] scenes;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> drawn = new List<string>();
		public static bool quitAsked;
		internal static Dictionary<string, float> held = new Dictionary<string, float>();
		internal static string clicked;

		// Starts afresh at a level: time, input and quitting reset.
		public static void Start(int level) {
			Time.time = 0;
			Time.timeScale = 1;
			held.Clear();
			clicked = null;
			quitAsked = false;
			Load(level);
		}

		public static void Hold(string name, float value) => held[name] = value;
		public static void Click(string label) => clicked = label;

		// One frame of 1/60 s times timeScale.
		public static void Frame() {
			// Every frame is exactly 1/60 s of game time and FixedUpdate runs once a frame, unlike
			// Unity's variable frame time and separate fixed timestep.
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			drawn.Clear();
			foreach (MonoBehaviour script in Scripts())
				if (!script.awoken && script.gameObject.activeSelf) {
					script.awoken = true;
					Call(script, "Awake");
				}
			foreach (MonoBehaviour script in Scripts())
				if (!script.started && script.gameObject.activeSelf) {
					script.started = true;
					Call(script, "Start");
				}
			if (Time.timeScale > 0)
				Each("FixedUpdate");
			foreach (Collider trigger in Colliders().Where(c => c.isTrigger)) {
				HashSet<Collider> inside = Colliders().Where(c => c.gameObject != trigger.gameObject && c.Overlaps(trigger)).ToHashSet();
				foreach (Collider other in inside.Except(trigger.inside))
					Send(trigger.gameObject, "OnTriggerEnter", other);
				trigger.inside = inside;
			}
			Each("Update");
			Each("LateUpdate");
			Each("OnGUI");
			clicked = null;
			if (Application.pending >= 0)
				Load(Application.pending);
		}

		private static void Load(int level) {
			objects.Clear();
			Application.loadedLevel = level;
			Application.pending = -1;
			scenes[level]();
		}

		internal static List<Collider> Colliders() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Collider>().ToList();
		private static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

		private static void Each(string method) {
			foreach (MonoBehaviour script in Scripts())
				if (script.started && script.gameObject.activeSelf)
					Call(script, method);
		}

		internal static void Send(GameObject target, string method, object argument) {
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
				Call(script, method, argument);
		}

		// Scripts' methods may be private, as in Unity.
		private static void Call(MonoBehaviour script, string method, params object[] arguments) =>
			script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, arguments);
	}
}
