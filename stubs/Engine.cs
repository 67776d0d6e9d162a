// Stand-in for the part of Unity's player that runs the game, not a rebuild of it: scene loading,
// one frame in Unity's order, messages found by name, coroutines, delayed Destroy, and a physics step
// that moves bodies by their velocity and sends the trigger messages. The host (the start, the tests)
// registers a builder for each scene and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Engine {
		// Builds a scene's objects, as its scene file would, by scene name.
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		internal static List<GameObject> Objects = new List<GameObject>();
		internal static List<(GameObject Target, double At)> Doomed = new List<(GameObject, double)>();
		internal static string PendingLevel;
		internal static double Clock;
		static List<(MonoBehaviour Owner, IEnumerator Routine, double At)> Routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static HashSet<(Collider2D, Collider2D)> Touching = new HashSet<(Collider2D, Collider2D)>();
		static double LevelStart;
		static int FixedSteps;
		const double Slack = 1e-6;

		// Forgets every object and all time: a new run of the game.
		public static void Reset () {
			Objects.Clear();
			Doomed.Clear();
			Routines.Clear();
			Touching.Clear();
			PendingLevel = null;
			Clock = LevelStart = 0;
			FixedSteps = 0;
			Time.timeSinceLevelLoad = 0;
			Input.touches = new Touch[0];
		}

		// Runs frames until the given time has passed.
		public static void Run (float seconds) {
			for (double End = Clock + seconds - Slack; Clock < End;)
				Frame();
		}

		public static void Frame (float deltaTime = 0.02f) {
			Clock += deltaTime;
			Time.deltaTime = deltaTime;
			Time.timeSinceLevelLoad = (float)(Clock - LevelStart);
			foreach (MonoBehaviour Behaviour in Behaviours(false)) {
				Behaviour.Started = true;
				Call(Behaviour, "Start");
			}
			for (; (FixedSteps + 1) * (double)Time.fixedDeltaTime <= Clock + Slack; FixedSteps++) {
				foreach (MonoBehaviour Behaviour in Behaviours(true))
					Call(Behaviour, "FixedUpdate");
				PhysicsStep();
			}
			foreach (MonoBehaviour Behaviour in Behaviours(true))
				Call(Behaviour, "Update");
			foreach (var Due in Routines.Where(r => r.At <= Clock + Slack).ToArray()) {
				Routines.Remove(Due);
				if (Due.Owner)
					Resume(Due.Owner, Due.Routine);
			}
			foreach (var Due in Doomed.Where(d => d.At <= Clock + Slack).ToArray()) {
				Doomed.Remove(Due);
				DestroyNow(Due.Target);
			}
			if (PendingLevel != null)
				LoadNow();
		}

		// Runs a coroutine to its next yield: WaitForSeconds waits that long, anything else one frame.
		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				Routines.Add((owner, routine, Clock + (routine.Current is WaitForSeconds Wait ? Wait.Seconds : Slack)));
		}

		// Sends a message to every MonoBehaviour of a live object.
		internal static void Send (GameObject target, string message, object value = null) {
			if (target.Live)
				foreach (Component Part in target.Components.ToArray())
					Call(Part, message, value);
		}

		// Calls the method of that name, private or public, with the value if it takes one.
		internal static void Call (Component part, string message, object value = null) {
			MethodInfo Method = part is MonoBehaviour ? part.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			try {
				Method?.Invoke(part, Method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException Failure) {
				ExceptionDispatchInfo.Capture(Failure.InnerException).Throw();
			}
		}

		// The components of that type on live objects.
		internal static T[] Live<T> () => Objects.Where(o => o.Live).SelectMany(o => o.Components.OfType<T>()).ToArray();

		// The behaviours of live objects that have, or have not yet, started.
		static MonoBehaviour[] Behaviours (bool started) => Live<MonoBehaviour>().Where(b => b.Started == started).ToArray();

		// How far a point lies outside a collider's box; 0 inside it.
		internal static float Distance (BoxCollider2D box, Vector2 point) {
			Vector3 Centre = box.transform.position;
			float X = Math.Max(Math.Abs(point.x - Centre.x) - box.size.x / 2, 0), Y = Math.Max(Math.Abs(point.y - Centre.y) - box.size.y / 2, 0);
			return (float)Math.Sqrt(X * X + Y * Y);
		}

		// Moves every body by its velocity, then sends OnTriggerEnter2D to both objects of each pair of
		// overlapping boxes, at least one a trigger, in the first step of the overlap, and
		// OnTriggerStay2D in each later one.
		static void PhysicsStep () {
			foreach (Rigidbody2D Body in Live<Rigidbody2D>())
				Body.transform.position += (Vector3)(Body.velocity * Time.fixedDeltaTime);
			BoxCollider2D[] Boxes = Live<BoxCollider2D>();
			var Overlaps = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < Boxes.Length; i++)
				for (int j = i + 1; j < Boxes.Length; j++) {
					BoxCollider2D A = Boxes[i], B = Boxes[j];
					Vector3 Gap = A.transform.position - B.transform.position;
					if (!(A.isTrigger || B.isTrigger) || Math.Abs(Gap.x) >= (A.size.x + B.size.x) / 2 || Math.Abs(Gap.y) >= (A.size.y + B.size.y) / 2)
						continue;
					Overlaps.Add((A, B));
					string Message = Touching.Contains((A, B)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					Send(A.gameObject, Message, B);
					Send(B.gameObject, Message, A);
				}
			Touching = Overlaps;
		}

		// The object's OnDisable runs, then it and its children are gone.
		static void DestroyNow (GameObject target) {
			if (!target)
				return;
			Send(target, "OnDisable");
			foreach (Transform Child in target.transform.Children.ToArray())
				DestroyNow(Child.gameObject);
			target.transform.parent = null;
			target.Destroyed = true;
			foreach (Component Part in target.Components)
				Part.Destroyed = true;
			Objects.Remove(target);
		}

		// Unloads every root object not passed to DontDestroyOnLoad, then builds the new scene.
		static void LoadNow () {
			string Level = PendingLevel;
			PendingLevel = null;
			foreach (GameObject Unloaded in Objects.Where(o => o.transform.parent == null && !o.Kept).ToArray())
				DestroyNow(Unloaded);
			LevelStart = Clock;
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = Level;
			Scenes[Level]();
		}
	}
}
