// Stand-in for UnityEngine, not a rebuild of it: the types and members that the game's scripts call,
// each doing the plain work that the scripts rely on. Nothing is rendered or heard, and there is no
// gravity or collision response; Engine.cs holds the player loop that Unity's host would run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool Destroyed;

		public static implicit operator bool (Object exists) => exists != null && !exists.Destroyed;

		/// <summary>
		/// Copies only this object's own components, not its children, and the copy is always
		/// active, even from an inactive prefab. Unity clones the whole hierarchy and keeps the
		/// original's active state.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject Original = (GameObject)original;
			GameObject Copy = new GameObject(Original.name + "(Clone)") { tag = Original.tag, layer = Original.layer };
			Copy.transform.position = Original.transform.position;
			Copy.transform.localScale = Original.transform.localScale;
			foreach (Component Part in Original.Components)
				if (!(Part is Transform))
					Copy.Components.Add(Part.CopyTo(Copy));
			Engine.Send(Copy, "Awake");
			return Copy;
		}

		/// <summary>
		/// The rotation is ignored in this stub, unlike Unity, which applies it to the copy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject Copy = (GameObject)Instantiate(original);
			Copy.transform.position = position;
			return Copy;
		}

		public static void Destroy (Object obj) => Destroy(obj, 0);
		/// <summary>
		/// Only a GameObject can be destroyed here: a component passed in fails the cast, where
		/// Unity would remove just that component.
		/// </summary>
		public static void Destroy (Object obj, float t) { if (obj) Engine.Doomed.Add(((GameObject)obj, Engine.Clock + t)); }
		public static void DontDestroyOnLoad (Object target) => ((GameObject)target).Kept = true;
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> Components = new List<Component>();
		internal bool Active = true, Kept;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Components.Add(transform);
			Engine.Objects.Add(this);
		}

		// Active, not destroyed, and under active parents: only such objects get messages and are found.
		internal bool Live => Active && !Destroyed && (transform.parent == null || transform.parent.gameObject.Live);

		public T AddComponent<T> () where T : Component, new() {
			T Added = new T { gameObject = this };
			Components.Add(Added);
			if (Live)
				Engine.Call(Added, "Awake");
			return Added;
		}

		public T GetComponent<T> () where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent (Type type) => Components.Find(type.IsInstanceOfType);
		public bool CompareTag (string tag) => this.tag == tag;
		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable runs, unlike Unity.
		/// </summary>
		public void SetActive (bool value) => Active = value;
		/// <summary>
		/// The options are ignored, so a missing receiver is never reported, even with
		/// RequireReceiver, as Unity would report it.
		/// </summary>
		public void SendMessage (string methodName, SendMessageOptions options) => Engine.Send(this, methodName);

		// "/Name" finds a root object only.
		public static GameObject Find (string name) =>
			Engine.Objects.Find(o => o.Live && (name.StartsWith("/") ? o.transform.parent == null && "/" + o.name == name : o.name == name));
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag) => Engine.Objects.Find(o => o.Live && o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.Objects.FindAll(o => o.Live && o.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool Started;

		public Transform transform => gameObject.transform;
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
		public T[] GetComponents<T> () => gameObject.Components.OfType<T>().ToArray();
		public bool CompareTag (string tag) => gameObject.CompareTag(tag);

		// A field by field copy for Instantiate; the copy is not started yet.
		internal Component CopyTo (GameObject copy) {
			Component Copy = (Component)MemberwiseClone();
			Copy.gameObject = copy;
			Copy.Started = false;
			return Copy;
		}
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (System.Collections.IEnumerator routine) => Engine.Resume(this, routine);
		public static void print (object message) => Console.WriteLine(message);
	}

	// No rotation: right is always (1, 0, 0), and a child keeps its offset from its parent.
	public class Transform : Component {
		public Vector3 localScale = new Vector3(1, 1, 1);
		Vector3 LocalPosition;
		Transform Parent;
		internal List<Transform> Children = new List<Transform>();

		public Vector3 position {
			get => Parent == null ? LocalPosition : Parent.position + LocalPosition;
			set => LocalPosition = Parent == null ? value : value - Parent.position;
		}

		public Transform parent {
			get => Parent;
			set {
				Vector3 Position = position;
				Parent?.Children.Remove(this);
				Parent = value;
				Parent?.Children.Add(this);
				position = Position;
			}
		}

		public Vector3 right => new Vector3(1, 0, 0);
		public int childCount => Children.Count;
		public Transform GetChild (int index) => Children[index];
		public void Translate (Vector3 translation) => position += translation;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 D = a - b;
			return (float)Math.Sqrt(D.x * D.x + D.y * D.y + D.z * D.z);
		}
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public static class Mathf {
		public static float Min (float a, float b) => Math.Min(a, b);
		public static float Max (float a, float b) => Math.Max(a, b);
		public static float Abs (float f) => Math.Abs(f);
		public static int Clamp (int value, int min, int max) => Math.Clamp(value, min, max);
		public static int FloorToInt (float f) => (int)Math.Floor(f);
		public static float PingPong (float t, float length) => length - Math.Abs(t % (2 * length) - length);
	}

	public static class Random {
		static readonly System.Random Generator = new System.Random();
		public static int Range (int min, int max) => Generator.Next(min, max);
		public static float Range (float min, float max) => min + (float)Generator.NextDouble() * (max - min);
	}

	public class Material {
		public Color color = Color.white;
		public void SetColor (string name, Color value) { if (name == "_Color") color = value; }
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	// There is no sound device: a source plays from Play until Stop.
	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	// Keeps its parameters; bools are kept as 1 and 0. Made on first use, so copies do not share them.
	public class Animator : Behaviour {
		Dictionary<string, float> Parameters;
		public void SetFloat (string name, float value) => (Parameters ??= new Dictionary<string, float>())[name] = value;
		public void SetBool (string name, bool value) => SetFloat(name, value ? 1 : 0);
		public float GetFloat (string name) => Parameters != null && Parameters.TryGetValue(name, out float Value) ? Value : 0;
		public bool GetBool (string name) => GetFloat(name) != 0;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
		public void AddForce (Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	// Its box is transform.position +- size / 2.
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public static class Physics2D {
		// The first live collider within radius of the point whose object's layer is in the mask.
		public static Collider2D OverlapCircle (Vector2 point, float radius, int layerMask) =>
			Engine.Live<BoxCollider2D>().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Engine.Distance(c, point) <= radius);
		public static Collider2D OverlapPoint (Vector2 point) => OverlapCircle(point, 0, ~0);
	}

	public class Texture : Object {}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Texture texture;
	}

	public class GUIText : Behaviour {
		public int fontSize;
	}

	public class TextMesh : Component {
		public string text;
	}

	// The first live camera tagged MainCamera is main; the screen's centre is the camera's position and
	// its height spans 2 x orthographicSize.
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
		float UnitsPerPixel => 2 * orthographicSize / Screen.height;
		public Vector3 ScreenToWorldPoint (Vector3 position) =>
			transform.position + new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, 0);
		public Vector3 WorldToScreenPoint (Vector3 position) =>
			new Vector3((position.x - transform.position.x) / UnitsPerPixel + Screen.width / 2f, (position.y - transform.position.y) / UnitsPerPixel + Screen.height / 2f, 0);
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets the touches on the screen.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches[index];
	}

	// The device's screen; the host sets it.
	public static class Screen {
		public static int width = 1136, height = 640;
	}

	public static class Time {
		public static float deltaTime, timeSinceLevelLoad, fixedDeltaTime = 0.02f;
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel (string name) => Engine.PendingLevel = name;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> Values = new Dictionary<string, int>();
		/// <summary>
		/// Values live only in memory for the process and are not cleared by Engine.Reset; Unity
		/// keeps them on disk between runs.
		/// </summary>
		public static int GetInt (string key) => Values.TryGetValue(key, out int Value) ? Value : 0;
		public static void SetInt (string key, int value) => Values[key] = value;
	}

	public class WaitForSeconds {
		internal float Seconds;
		public WaitForSeconds (float seconds) { Seconds = seconds; }
	}

	public static class Social {
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser => Active.localUser;
		public static void ReportScore (long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
	}

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}
}
