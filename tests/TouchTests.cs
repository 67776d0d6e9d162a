/*
 * Each test drives a scene through simulated touches, using Finger helpers that place a touch over
 * a named button and pass it through touch phases over time. The tests check how the button flags,
 * button colour, knight velocity, weapon and loaded scene respond. Game.Printed is used to count
 * or find text produced by the Ranking button. Touches that slide off a button by way of Away
 * should cancel the press.
 */
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class TouchTests {

	/// <summary>
	/// A point over no button, used to slide a finger off what it began on.
	/// </summary>
	static readonly Vector2 Away = new Vector2(10, 10);

	[Fact]
	public void AFingerLiftedOverPlayLoadsTheLevelButNotOneSlidOffFirst () {
		Game.Open("Home");
		// The finger starts on Play but ends away from it, so the release must not load the level.
		Finger.Touch(Finger.On("Play"), TouchPhase.Began);
		Finger.Touch(Away, TouchPhase.Moved);
		Finger.Touch(Away, TouchPhase.Ended, 0.1f);
		Assert.Equal("Home", Application.loadedLevelName);
		Finger.Tap("Play");
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void HomeSignsInToPlayGamesAndRankingShowsTheLeaderboardOncePerPress () {
		// Social.Active is cleared first, so the PlayGamesPlatform found after Home's first frame
		// must come from Home.
		Social.Active = null;
		Game.Open("Home");
		Engine.Frame();
		Assert.IsType<PlayGamesPlatform>(Social.Active);
		Assert.True(Social.localUser.authenticated);
		string Shown = Game.Printed(() => { Finger.Tap("Ranking"); Engine.Run(0.5f); });
		// Running 0.5 s after the press still yields one "Leaderboard", and a second press yields
		// exactly one more.
		Assert.Single(Regex.Matches(Shown, "Leaderboard"));
		Shown = Game.Printed(() => Finger.Tap("Ranking"));
		Assert.Single(Regex.Matches(Shown, "Leaderboard"));
	}

	[Fact]
	public void GameOverShowsAndReportsTheKeptScoreAndRetryLoadsTheLevel () {
		Game.Open("Home");
		// The score is stored before GameOver loads, so both its label and the Ranking report read
		// the kept value.
		PlayerPrefs.SetInt("PlayerScore", 4242);
		Application.LoadLevel("GameOver");
		Engine.Run(0.04f);
		Assert.Equal("4242m", Game.Get<TextMesh>("GameOver").text);
		Assert.Contains("4242", Game.Printed(() => Finger.Tap("Ranking")));
		Finger.Tap("Retry");
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void HoldingRightOrLeftRunsTheKnightThatWayAndLettingGoSlowsItToAStop () {
		Game.Open("Level");
		Finger.Hold("Right", 0.5f);
		Assert.Equal(1, Game.Velocity().x, 3);
		Assert.True(GameObject.Find("Player").transform.localScale.x > 0);
		Engine.Run(0.2f);
		// After letting go, speed falls from 1 to 0.6 in 0.2 s, 2 per second. The later one-second
		// run reaches exactly 0 and does not go below it.
		Assert.Equal(0.6f, Game.Velocity().x, 3);
		Engine.Run(1);
		Assert.Equal(0, Game.Velocity().x);
		Finger.Hold("Left", 0.5f);
		Assert.Equal(-1, Game.Velocity().x, 3);
		Assert.True(GameObject.Find("Player").transform.localScale.x < 0);
	}

	[Fact]
	public void PushingAgainstTheMotionChangesSpeedTwiceAsFast () {
		Game.Open("Level");
		Finger.Hold("Right", 0.5f);
		Finger.Touch(Finger.On("Left"), TouchPhase.Began);
		// The first 0.04 s only moves Left into the held state, so Before is taken while Left is
		// already acting.
		Finger.Touch(Finger.On("Left"), TouchPhase.Stationary, 0.04f);
		float Before = Game.Velocity().x;
		Finger.Touch(Finger.On("Left"), TouchPhase.Stationary, 0.1f);
		// Against the motion, speed drops 0.4 in 0.1 s, 4 per second, which is twice the 2 per
		// second of letting go.
		Assert.Equal(0.4f, Before - Game.Velocity().x, 3);
	}

	[Fact]
	public void AJumpTapOnTheGroundPushesTheKnightUpAndOneInTheAirIsDropped () {
		Game.Open("Level");
		Finger.Tap("Jump");
		// 150 × 0.02 gives an upward speed of 3. The second tap, made in the air, leaves that
		// speed unchanged.
		Assert.Equal(150 * 0.02f, Game.Velocity().y, 3);
		Assert.True(Game.Get<PlayerController>("Player").JumpSound.isPlaying);
		Finger.Tap("Jump");
		Assert.Equal(150 * 0.02f, Game.Velocity().y, 3);
	}

	[Fact]
	public void AnAttackTapSwingsTheWeaponInFrontOfTheKnightOneAtATime () {
		Game.Open("Level");
		Finger.Hold("Right", 0.5f);
		Finger.Tap("Attack");
		Transform Knight = GameObject.Find("Player").transform, Weapon = GameObject.FindWithTag("Weapon").transform;
		Assert.Same(Knight, Weapon.parent);
		Assert.Equal(Knight.position.x + 0.2f, Weapon.position.x, 3);
		// The attack stops the knight's run, even while Right was held.
		Assert.Equal(0, Game.Velocity().x);
		Assert.True(Game.Get<PlayerController>("Player").SwingSound.isPlaying);
		Finger.Tap("Attack");
		Assert.Single(GameObject.FindGameObjectsWithTag("Weapon"));
		Engine.Run(0.2f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Weapon"));
		// Facing left, the weapon goes to the left.
		Finger.Hold("Left", 0.1f);
		Finger.Tap("Attack");
		Assert.Equal(Knight.position.x - 0.2f, GameObject.FindWithTag("Weapon").transform.position.x, 3);
	}

	[Fact]
	public void EachFingerSendsItsButtonDownStayUpAndExit () {
		Game.Open("Level");
		Material Right = Game.Get<Renderer>("Right").material;
		Finger.Touch(Finger.On("Right"), TouchPhase.Began);
		// A Began touch dims the button to 0.5 alpha but sets no pressed flag; the flag follows
		// only on Stationary.
		Assert.Equal(0.5f, Right.color.a);
		Assert.False(ButtonRightController.ButtonRightPressed);
		Finger.Touch(Finger.On("Right"), TouchPhase.Stationary);
		Assert.True(ButtonRightController.ButtonRightPressed);
		Finger.Touch(Finger.On("Right"), TouchPhase.Ended);
		Assert.False(ButtonRightController.ButtonRightPressed);
		Assert.Equal(1, Right.color.a);

		// A second finger on Jump while the first holds Right.
		Input.touches = new[] {
			new Touch { fingerId = 0, position = Finger.On("Right"), phase = TouchPhase.Began },
			new Touch { fingerId = 1, position = Finger.On("Jump"), phase = TouchPhase.Began } };
		Engine.Frame();
		// Only finger 0 moves to Stationary, so Right becomes pressed while finger 1's Began on
		// Jump gives an upward speed.
		Input.touches[0].phase = TouchPhase.Stationary;
		Engine.Frame();
		Assert.True(ButtonRightController.ButtonRightPressed);
		Assert.True(Game.Velocity().y > 0);

		// Slid off while held: one exit, and nothing when it comes back on.
		Finger.Touch(Away, TouchPhase.Moved);
		Assert.False(ButtonRightController.ButtonRightPressed);
		Assert.Equal(1, Right.color.a);
		// A finger sliding back onto Right after it left does not press it again.
		Finger.Touch(Finger.On("Right"), TouchPhase.Moved);
		Assert.False(ButtonRightController.ButtonRightPressed);
	}
}
