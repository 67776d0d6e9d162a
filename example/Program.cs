using System;
using System.Linq;
using UnityEngine;

// The start: the game on the stand-in engine. At each step it prints what the screen would show.
public static class Program {

	public static void Main () {
		Scenes.Register();
		Application.LoadLevel("Splash");
		Engine.Frame();
		Show("the game starts");
		Engine.Run(2.1f);
		Show("two seconds later");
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
