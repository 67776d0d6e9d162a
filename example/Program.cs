using System;
using System.Linq;
using UnityEngine;

// The start: the game on the stand-in engine, from the splash screen to the game over and back into
// the level, played by touches alone. At each step it prints what the screen would show.
public static class Program {

	public static void Main () {
		Scenes.Register();
		Application.LoadLevel("Splash");
		Engine.Frame();
		Show("the game starts");
		Engine.Run(2.1f);
		Show("two seconds later");
		Finger.Tap("Ranking");
		Show("a tap on Ranking showed the leaderboard");
		Finger.Tap("Play");
		Engine.Frame();
		Show("a tap on Play");
		Finger.Hold("Right", 1);
		Show("Right held for 1 s");
		Finger.Hold("Left", 1);
		Show("Left held for 1 s");
		Finger.Tap("Attack");
		Show("a tap on Attack");
		// The knight stands while the spawner's patterns scroll in, until they wear it down.
		string Hearts = HeartsShown();
		for (int Second = 0; Second < 600 && Application.loadedLevelName == "Level"; Second++) {
			Engine.Run(1);
			if (HeartsShown() != Hearts && Application.loadedLevelName == "Level")
				Show("the hearts changed");
			Hearts = HeartsShown();
		}
		Show("the knight's energy ran out");
		Finger.Tap("Ranking");
		Show("a tap on Ranking showed the leaderboard");
		Finger.Tap("Retry");
		Engine.Frame();
		Show("a tap on Retry");
		Finger.Tap("Jump");
		Show("a tap on Jump");
	}

	// Prints the scene, the score text, the hearts and the knight.
	static void Show (string Step) {
		GameObject Text = GameObject.Find("Score") ?? GameObject.Find("GameOver");
		GameObject Knight = GameObject.Find("Player");
		Console.WriteLine("[" + Application.loadedLevelName + "] " + Step
			+ (Text ? ": score " + Text.GetComponent<TextMesh>().text : "")
			+ (GameObject.Find("Energy") ? ", hearts " + HeartsShown() : "")
			+ (Knight ? string.Format(", knight at x {0:0.00} y {1:0.00}", Knight.transform.position.x, Knight.transform.position.y) : ""));
	}

	// The texture each heart shows, in order.
	public static string HeartsShown () {
		GameObject Energy = GameObject.Find("Energy");
		return Energy ? string.Join(" ", Enumerable.Range(0, Energy.transform.childCount).Select(i => Energy.transform.GetChild(i).guiTexture.texture.name)) : "";
	}
}
