using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Opens the game's scenes afresh on the stand-in engine, as the start does, and reads what they show.
static class Game {

	public static void Open (string Scene) {
		Scenes.Register();
		Engine.Reset();
		Application.LoadLevel(Scene);
		Engine.Frame();
	}

	public static T Get<T> (string Name) where T : Component => GameObject.Find(Name).GetComponent<T>();

	public static Vector2 Velocity () => Get<Rigidbody2D>("Player").velocity;

	// Brings one of the spawner's patterns into the level at a place.
	public static GameObject Place (string Pattern, float X, float Y) =>
		(GameObject)Object.Instantiate(Get<SpawnerController>("Spawner").RandomMultipleGameObject.First(p => p.name == Pattern), new Vector3(X, Y, 0), Quaternion.identity);

	public static GameObject[] Patterns () =>
		new[] { "Enemy", "Potion", "Poison", "LevelPattern" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();

	// What the game writes to the console while it runs.
	public static string Printed (System.Action Run) {
		TextWriter Console = System.Console.Out;
		StringWriter Written = new StringWriter();
		System.Console.SetOut(Written);
		try {
			Run();
		} finally {
			System.Console.SetOut(Console);
		}
		return Written.ToString();
	}
}
