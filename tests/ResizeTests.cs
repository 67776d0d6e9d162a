/*
 * Checks that Android resizing scales a texture's inset and a text's font size from a 1136x640
 * screen to 1920x1080, changing the static Screen size only inside a try block.
 */
using UnityEngine;
using Xunit;

public class ResizeTests {

	[Fact]
	public void ALayoutRectAndAFontScaleToTheScreen () {
		GUITexture Heart = new GameObject("Heart").AddComponent<GUITexture>();
		Heart.pixelInset = new Rect(568, 320, 32, 32);
		GUIText Text = new GameObject("Text").AddComponent<GUIText>();
		Text.fontSize = 40;
		Android.ResizeGUIText(Text);
		// At 1136x640 the font size stays 40.
		Assert.Equal(40, Text.fontSize);

		Screen.width = 1920;
		Screen.height = 1080;
		try {
			Android.ResizeGUITexture(Heart);
			Android.ResizeGUIText(Text);
		} finally {
			// Restores 1136x640 so other tests see the expected screen size.
			Screen.width = 1136;
			Screen.height = 640;
		}
		// The inset scales by axis: 568*1920/1136 = 960 and 320*1080/640 = 540.
		Assert.Equal(new Rect(960, 540, 1920 * 32 / 1136f, 54), Heart.pixelInset);
		Assert.Equal(67, Text.fontSize);
	}
}
