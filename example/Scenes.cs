/*
 * Builds each scene's objects in code. Register maps scene names to builders, and Engine.LoadNow
 * calls one at the end of a frame, after the old scene is unloaded. The builders share a few
 * helpers: one names, tags and places an object, one gives it a box collider, and one makes an
 * inactive prefab for Instantiate to copy. AddComponent runs a script's Awake at once on an active
 * object, but Start waits for the next frame, so any field set here after AddComponent is in place
 * by Start. Touches reach buttons through the camera's TouchController, which looks for the button
 * box under a finger.
 */
using System.Linq;
using UnityEngine;

// The game's four scenes as their scene files would hold them, built in code with no more than the
// scripts need. A prefab is an inactive object. The camera shows 2 units of height around (0, 0).
public static class Scenes {

	// Registers each scene's builder with the engine.
	public static void Register () {
		// Loading a scene name that is not registered here makes Engine.LoadNow fail on the
		// dictionary lookup.
		Engine.Scenes["Splash"] = Splash;
		Engine.Scenes["Home"] = Home;
		Engine.Scenes["Level"] = Level;
		Engine.Scenes["GameOver"] = GameOver;
	}

	static void Splash () {
		Make("SplashScreen", "Untagged", 0, 0).AddComponent<SplashScreenController>();
		// AddComponent runs Awake on the spot, so the AudioSource goes on before MusicController
		// and is already there when that Awake runs.
		GameObject Music = Make("Music", "Untagged", 0, 0);
		Music.AddComponent<AudioSource>();
		Music.AddComponent<MusicController>();
	}

	static void Home () {
		Make("Home", "Untagged", 0, 0.5f).AddComponent<HomeController>();
		// The two boxes are 0.3 tall and span y -0.45 to -0.15 and -0.85 to -0.55, so a touch at
		// either centre hits just one of them.
		Button<ButtonPlayController>("Play", 0, -0.3f);
		Button<ButtonRankingController>("Ranking", 0, -0.7f);
		MainCamera();
	}

	static void Level () {
		// The ground is on layer 8; the knight stands on it with its GroundCheck at its feet.
		GameObject Ground = Make("Ground", "Untagged", 0, -0.35f);
		// The box spans y -0.6 to -0.1. The knight is at y 0.05 and 0.3 tall, so its feet are also
		// at -0.1. Neither box is a trigger, so they send each other no trigger messages.
		Box(Ground, 4.4f, 0.5f, false);
		Ground.layer = 8;
		GameObject Player = Make("Player", "Player", -1, 0.05f);
		Box(Player, 0.3f, 0.3f, false);
		Player.AddComponent<Rigidbody2D>();
		Player.AddComponent<Animator>();
		// The jump, swing, hit and potion sounds, in that order.
		for (int i = 0; i < 4; i++)
			Player.AddComponent<AudioSource>();
		PlayerController Knight = Player.AddComponent<PlayerController>();
		// 1 << 8 is 256, the bit of layer 8. OverlapCircle keeps a collider only if its layer's
		// bit is in the mask, so the knight's own box, on layer 0, never counts as ground.
		Knight.WhatIsGround = 1 << 8;
		// It is made at world y -0.1, the ground's top edge, and then parented. The parent setter
		// keeps the world position, so it stays 0.15 below the knight's centre and moves with it.
		Knight.GroundCheck = Make("GroundCheck", "Untagged", -1, -0.1f).transform;
		Knight.GroundCheck.parent = Player.transform;
		Knight.Weapon = Prefab("Weapon", "Weapon");
		Box(Knight.Weapon, 0.2f, 0.2f, true);

		EnergyController Energy = Make("Energy", "Untagged", 0, 0).AddComponent<EnergyController>();
		Energy.HeartGUI = Prefab("Heart", "Untagged").AddComponent<GUITexture>();
		Energy.HeartGUI.pixelInset = new Rect(0, 0, 32, 32);
		// These names are what Program.HeartsShown prints for each heart.
		Energy.Images = new[] { "empty", "low", "half", "full" }.Select(Name => new Texture { name = Name }).ToArray();
		Energy.StartingEnergy = 12;
		Energy.EnergyPerHeart = 4;
		Energy.MaxHeartPerRow = 2;

		GameObject Score = Make("Score", "Untagged", 0, 0.9f);
		// Program.Show reads this TextMesh from the object named Score.
		Score.AddComponent<MyScoreController>().ScoreText = Score.AddComponent<TextMesh>();
		Make("GetReady", "Untagged", 0, 0.3f).AddComponent<GetReadyController>();

		// The spawner is at x 2. With orthographicSize 1 on a 1136 by 640 screen, the right edge
		// is at x 1.775, so it sits just off screen. The tests pick patterns by these names, and
		// Game.Patterns looks them up by these tags.
		Make("Spawner", "Untagged", 2, 0).AddComponent<SpawnerController>().RandomMultipleGameObject = new[] {
			Enemy("Enemy1"), Enemy("Enemy2"),
			Pattern("Potion", "Potion").AddComponent<PotionController>().gameObject,
			Pattern("Poison1", "Poison").AddComponent<PoisonController>().gameObject,
			Pattern("Poison2", "Poison").AddComponent<PoisonController>().gameObject,
			Pattern("Rock", "LevelPattern")
		};
		// The destroyer is past the left edge of the screen; the kill zone is below the ground.
		Box(Make("Destroyer", "Untagged", -2.5f, 0), 0.2f, 1.6f, true).gameObject.AddComponent<DestroyController>();
		Box(Make("KillZone", "Untagged", 0, -1.5f), 10, 0.5f, true).gameObject.AddComponent<KillPlayerController>();

		// The buttons sit at y -0.8, so their boxes (y -0.95 to -0.65) stay clear of the ground's,
		// which ends at -0.6. OverlapPoint returns the first live box in creation order, and the
		// ground is made first, so an overlap would hand touches to the ground.
		Button<ButtonLeftController>("Left", -1.5f, -0.8f);
		Button<ButtonRightController>("Right", -1.1f, -0.8f);
		Button<ButtonAttackController>("Attack", 1.1f, -0.8f);
		Button<ButtonJumpController>("Jump", 1.5f, -0.8f);
		MainCamera().AddComponent<BannerHideController>();
	}

	static void GameOver () {
		GameObject Controller = Make("GameOver", "Untagged", 0, 0.5f);
		Controller.AddComponent<GameOverController>().ScoreText = Controller.AddComponent<TextMesh>();
		Button<ButtonRetryController>("Retry", 0, -0.3f);
		Button<ButtonRankingController>("Ranking", 0, -0.7f);
		MainCamera();
	}

	/// <summary>
	/// The constructor adds the object to Engine.Objects, so it is live and findable at once.
	/// </summary>
	static GameObject Make (string Name, string Tag, float X, float Y) {
		GameObject Made = new GameObject(Name);
		Made.tag = Tag;
		Made.transform.position = new Vector3(X, Y, 0);
		return Made;
	}

	/// <summary>
	/// The object is made inactive, so components added later get no Awake, and Find, physics and
	/// updates all skip it. Object.Instantiate builds an active copy and sends it Awake.
	/// </summary>
	static GameObject Prefab (string Name, string Tag) {
		GameObject Made = Make(Name, Tag, 0, 0);
		Made.SetActive(false);
		return Made;
	}

	static BoxCollider2D Box (GameObject Owner, float Width, float Height, bool IsTrigger) {
		BoxCollider2D Made = Owner.AddComponent<BoxCollider2D>();
		Made.size = new Vector2(Width, Height);
		Made.isTrigger = IsTrigger;
		return Made;
	}

	/// <summary>
	/// The Renderer and the box go on before T, so both exist when T's Awake runs. The 0.3 box is
	/// what OverlapPoint hits under a finger.
	/// </summary>
	static void Button<T> (string Name, float X, float Y) where T : Component, new() {
		GameObject Made = Make(Name, "Untagged", X, Y);
		Made.AddComponent<Renderer>();
		Box(Made, 0.3f, 0.3f, false);
		Made.AddComponent<T>();
	}

	/// <summary>
	/// The MainCamera tag lets Camera.main find it. With orthographicSize 1 on a 1136 by 640
	/// screen, the view is about 3.55 units wide.
	/// </summary>
	static GameObject MainCamera () {
		GameObject Made = Make("Camera", "MainCamera", 0, 0);
		Made.AddComponent<Camera>().orthographicSize = 1;
		Made.AddComponent<TouchController>();
		return Made;
	}

	// A level pattern: a trigger box that moves left.
	static GameObject Pattern (string Name, string Tag) {
		GameObject Made = Prefab(Name, Tag);
		Box(Made, 0.2f, 0.2f, true);
		Made.AddComponent<MovingLevelPattern>();
		return Made;
	}

	/// <summary>
	/// The parts go on an inactive prefab, so EnemyController gets no Awake until a copy is
	/// instantiated.
	/// </summary>
	static GameObject Enemy (string Name) {
		GameObject Made = Pattern(Name, "Enemy");
		Made.AddComponent<Animator>();
		Made.AddComponent<AudioSource>();
		Made.AddComponent<Rigidbody2D>();
		Made.AddComponent<EnemyController>();
		return Made;
	}
}
