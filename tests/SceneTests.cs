/*
 * Each test opens a scene through Game.Open, advances time with Engine.Run or Engine.Frame, and
 * checks the scene, object or static value the running controllers leave behind. Several tests set
 * shared statics such as MovingLevelPattern.MoveSpeed, BannerHideController.IsBannerHidden or
 * Screen size before or after opening a level, so those values must be set in the order shown.
 * Hearts are read as text from Program.HeartsShown, and the asserted strings fit three hearts of
 * four energy each: 12 − 3 reads "full full low" and 12 − 6 reads "full half empty".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests {

	[Fact]
	public void SplashLoadsHomeTwoSecondsAfterItStarts () {
		Game.Open("Splash");
		// 1.96 s is just short of the two-second delay, and the extra 0.1 s makes 2.06 s, which is
		// just past it.
		Engine.Run(1.96f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Engine.Run(0.1f);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void MusicPlaysFromTheFirstFrameAcrossEveryLoadAndStartsAgainWhenItStops () {
		// Both the opening and the first frame run inside Game.Printed, so the text checked below
		// includes whatever printed on that first frame.
		string Printed = Game.Printed(() => { Game.Open("Splash"); Engine.Frame(); });
		AudioSource Music = Game.Get<AudioSource>("Music");
		Assert.True(Music.isPlaying);
		Assert.Contains("PLAY SOUND", Printed);
		Application.LoadLevel("Level");
		Engine.Frame();
		// Assert.Same shows that the Music source from Splash is still the same object after
		// another scene loads.
		Assert.Same(Music, Game.Get<AudioSource>("Music"));
		Music.Stop();
		Assert.Contains("PLAY SOUND", Game.Printed(() => Engine.Frame()));
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void TheGetReadyBannerIsGoneThreeSecondsAfterTheLevelStarts () {
		Game.Open("Level");
		Engine.Run(2.96f);
		Assert.NotNull(GameObject.Find("GetReady"));
		Engine.Run(0.1f);
		Assert.Null(GameObject.Find("GetReady"));
	}

	[Fact]
	public void TheBannerIsHiddenFromAwakeUntilItsComponentIsDisabled () {
		// The flag is cleared first, so a true value after Game.Open can only come from the
		// banner's Awake.
		BannerHideController.IsBannerHidden = false;
		Game.Open("Level");
		Assert.True(BannerHideController.IsBannerHidden);
		Application.LoadLevel("Home");
		Engine.Frame();
		Assert.False(BannerHideController.IsBannerHidden);
	}

	[Fact]
	public void PatternsScrollLeftAndWhateverEntersTheDestroyerRemovesALevelPattern () {
		Game.Open("Level");
		// At 0.5 per second, the rock placed at x = 1 moves to x = 0.5 after one second.
		MovingLevelPattern.MoveSpeed = 0.5f;
		GameObject Rock = Game.Place("Rock", 1, 0);
		Engine.Run(1);
		Assert.Equal(0.5f, Rock.transform.position.x, 2);
		// The potion is placed inside the destroyer at x = −2.5; the rock vanishing on the next
		// frame shows that any entering object removes a level pattern.
		Game.Place("Potion", -2.5f, 0);
		Engine.Frame();
		Assert.False(Rock);
	}

	[Fact]
	public void TheSharedSpeedStopsAtOneAndHomeAndGameOverSetItBack () {
		Game.Open("Level");
		Game.Place("Rock", 1, 0);
		// 0.99999 would pass 1 within 0.1 s, so reading exactly 1 shows the speed is capped.
		MovingLevelPattern.MoveSpeed = 0.99999f;
		Engine.Run(0.1f);
		Assert.Equal(1, MovingLevelPattern.MoveSpeed);
		Application.LoadLevel("Home");
		Engine.Run(0.04f);
		Assert.Equal(0.5f, MovingLevelPattern.MoveSpeed);
		MovingLevelPattern.MoveSpeed = 1;
		Application.LoadLevel("GameOver");
		Engine.Run(0.04f);
		Assert.Equal(0.5f, MovingLevelPattern.MoveSpeed);
	}

	[Fact]
	public void TheSpawnerBobsAndSpawnsAPatternAtItsPlaceEachGap () {
		Game.Open("Level");
		Transform Spawner = GameObject.Find("Spawner").transform;
		// The bounds start outside the expected 0 to 0.25 range, so the first frame overwrites
		// both.
		float Lowest = 1, Highest = -1;
		while (Game.Patterns().Length == 0) {
			Engine.Frame();
			Lowest = Mathf.Min(Lowest, Spawner.position.y);
			Highest = Mathf.Max(Highest, Spawner.position.y);
		}
		// The gap shrinks each frame from 3.25 s.
		Assert.InRange(Time.timeSinceLevelLoad, 3.2f, 3.25f);
		// The new pattern appears at the spawner's position at that moment, wherever the bob has
		// taken it.
		Assert.Equal(Spawner.position, Game.Patterns()[0].transform.position);
		Assert.Equal(0, Lowest, 2);
		Assert.Equal(0.25f, Highest, 2);
		// The next gap is backdated by 0.25 to 0.35 s.
		float First = Time.timeSinceLevelLoad;
		while (Game.Patterns().Length == 1)
			Engine.Frame();
		Assert.InRange(Time.timeSinceLevelLoad - First, 2.84f, 2.98f);
	}

	[Fact]
	public void TheGapBetweenSpawnsShrinksToNoLessThanOnePointEight () {
		Game.Open("Level");
		SpawnerController Spawner = Game.Get<SpawnerController>("Spawner");
		Engine.Run(1);
		// One second is 50 frames here, and the gap loses 0.000165 each frame, so 3.25 − 0.00825 =
		// 3.24175.
		Assert.Equal(3.25f - 50 * 0.000165f, Spawner.SecondsBetweenSpawn, 4);
		// 1.8001 would drop below 1.8 within the 0.04 s run, so the exact 1.8 that follows shows
		// the lower bound.
		Spawner.SecondsBetweenSpawn = 1.8001f;
		Engine.Run(0.04f);
		Assert.Equal(1.8f, Spawner.SecondsBetweenSpawn);
	}

	[Fact]
	public void AnEnemyChasesTheKnightFacingItAndHurtsItOnTouchEachPointThreeSeconds () {
		Game.Open("Level");
		// Zero scroll speed keeps patterns from moving, so only the enemies' own motion changes
		// their x.
		MovingLevelPattern.MoveSpeed = 0;
		GameObject Near = Game.Place("Enemy1", -0.5f, 0.05f), Far = Game.Place("Enemy2", 1, 0.05f);
		Engine.Run(0.5f);
		// Near moves from −0.5 to −0.55 in 0.5 s, 0.1 per second toward the knight, while Far at x
		// = 1 does not walk.
		Assert.Equal(-0.55f, Near.transform.position.x, 3);
		Assert.True(Near.transform.localScale.x < 0);
		Assert.True(Near.GetComponent<Animator>().GetBool("EnemyWalkAnimationIs"));
		Assert.False(Far.GetComponent<Animator>().GetBool("EnemyWalkAnimationIs"));

		// At −0.9 the enemy touches the knight. The knight is pushed back at −10, and energy drops
		// from 12 to 9.
		Near.transform.position = new Vector3(-0.9f, 0.05f, 0);
		Engine.Frame();
		Assert.Equal(-10, Game.Velocity().x, 3);
		Assert.True(Game.Get<Animator>("Player").GetBool("PlayerGotHit"));
		Assert.True(Game.Get<PlayerController>("Player").HitSound.isPlaying);
		Assert.Equal("full full low", Program.HeartsShown());
		// 0.26 s after the hit no second hit has happened; by 0.32 s the next one brings energy to
		// 6.
		Engine.Run(0.26f);
		Assert.Equal("full full low", Program.HeartsShown());
		Engine.Run(0.06f);
		Assert.Equal("full half empty", Program.HeartsShown());
	}

	[Fact]
	public void AnEnemyHitByTheWeaponDiesAndIsRemovedAfterPointThreeSeconds () {
		Game.Open("Level");
		MovingLevelPattern.MoveSpeed = 0;
		GameObject Enemy = Game.Place("Enemy1", -0.7f, 0.05f);
		Engine.Frame();
		ButtonAttackController.ButtonAttackPressed = true;
		Engine.Frame();
		Assert.True(Enemy.GetComponent<Animator>().GetBool("EnemyDeathAnimationIs"));
		Assert.True(Enemy.GetComponent<AudioSource>().isPlaying);
		// The enemy still exists at 0.28 s and is gone by 0.32 s; the hearts stay full because no
		// touch occurred.
		Engine.Run(0.28f);
		Assert.True(Enemy);
		Engine.Run(0.04f);
		Assert.False(Enemy);
		Assert.Equal("full full full", Program.HeartsShown());
	}

	[Fact]
	public void APotionAtTheKnightGivesEnergyUpToWhatTheHeartsHold () {
		Game.Open("Level");
		Engine.Frame();
		// 12 − 6 leaves 6, and the potion brings it back to 9, shown as "full full low".
		Game.Get<EnergyController>("Energy").ModifyEnergy(-6);
		GameObject Potion = Game.Place("Potion", -1, 0.05f);
		Engine.Frame();
		Assert.Equal("full full low", Program.HeartsShown());
		Assert.True(Game.Get<PlayerController>("Player").PotionSound.isPlaying);
		Assert.False(Potion);
		// Two more potions would give more than 12. Taking 3 away then shows 9, which proves
		// energy stopped at 12.
		Game.Place("Potion", -1, 0.05f);
		Game.Place("Potion", -1, 0.05f);
		Engine.Frame();
		Game.Get<EnergyController>("Energy").ModifyEnergy(-3);
		Assert.Equal("full full low", Program.HeartsShown());
	}

	[Fact]
	public void APoisonAtTheKnightTakesEnergyAndShowsTheHit () {
		Game.Open("Level");
		Engine.Frame();
		GameObject Poison = Game.Place("Poison1", -1, 0.05f);
		Engine.Frame();
		Assert.Equal("full full low", Program.HeartsShown());
		Assert.True(Game.Get<Animator>("Player").GetBool("PlayerGotHit"));
		Assert.True(Game.Get<PlayerController>("Player").HitSound.isPlaying);
		Assert.False(Poison);
	}

	[Fact]
	public void HeartsAreLaidOutInRowsResizedAndShowTheEnergyUntilItRunsOut () {
		// The screen is doubled before the level opens. The finally block restores 1136×640 so
		// later tests see the usual size even if opening fails.
		Screen.width = 2272;
		Screen.height = 1280;
		try {
			Game.Open("Level");
			Engine.Frame();
		} finally {
			Screen.width = 1136;
			Screen.height = 640;
		}
		Transform Energy = GameObject.Find("Energy").transform;
		// Two hearts fill the first row and the third starts a row below, at y = −64.
		Assert.Equal(new[] { new Rect(0, 0, 64, 64), new Rect(64, 0, 64, 64), new Rect(0, -64, 64, 64) },
			Enumerable.Range(0, Energy.childCount).Select(i => Energy.GetChild(i).guiTexture.pixelInset));
		EnergyController Controller = Energy.GetComponent<EnergyController>();
		Controller.ModifyEnergy(-6);
		Assert.Equal("full half empty", Program.HeartsShown());
		// 6 − 5 leaves 1, which reads "low empty empty" and does not yet end the run; the last
		// point, taking energy to 0, loads GameOver on the next frame.
		Controller.ModifyEnergy(-5);
		Assert.Equal("low empty empty", Program.HeartsShown());
		Assert.Equal("Level", Application.loadedLevelName);
		Controller.ModifyEnergy(-1);
		Engine.Frame();
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void APartHeartShowsItsShareWhenTheImagesDoNotDivideTheHeart () {
		Game.Open("Level");
		EnergyController Controller = Game.Get<EnergyController>("Energy");
		// These values are set before the first frame so the hearts are built from 20 energy at 10
		// per heart.
		Controller.StartingEnergy = 20;
		Controller.EnergyPerHeart = 10;
		Engine.Frame();
		Controller.ModifyEnergy(-1);
		Assert.Equal("full full", Program.HeartsShown());
		// 19 − 3 leaves 16, so the second heart holds 6 of 10 and shows "half".
		Controller.ModifyEnergy(-3);
		Assert.Equal("full half", Program.HeartsShown());
	}

	[Fact]
	public void OnlyTheKnightEnteringTheKillZoneEndsTheRun () {
		Game.Open("Level");
		// A potion at the kill zone's height leaves the level running; only moving the Player
		// there loads GameOver.
		Game.Place("Potion", 0, -1.5f);
		Engine.Run(0.1f);
		Assert.Equal("Level", Application.loadedLevelName);
		GameObject.Find("Player").transform.position = new Vector3(0, -1.5f, 0);
		Engine.Frame();
		Assert.Equal("GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void TheScoreGrowsOneMetreASecondAndIsKeptWhenTheLevelUnloads () {
		Game.Open("Level");
		// 3.5 s shows "3m", so partial metres are dropped.
		Engine.Run(3.5f);
		Assert.Equal("3m", Game.Get<TextMesh>("Score").text);
		Application.LoadLevel("Home");
		Engine.Frame();
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerScore"));
	}
}
