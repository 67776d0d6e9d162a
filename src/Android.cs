using UnityEngine;


// Android class includes functions to resize textures and text according to the display size.
public class Android{

	/// <summary>
	/// Scales a rect from a 1136x640 layout to the screen, e.g. x 568 on a 1920-wide screen becomes
	/// 960.
	/// </summary>
	static Rect Resize(Rect orig){
		Rect newRect = orig;
		newRect.x = (Screen.width * orig.x) / 1136;
		newRect.y = (Screen.height * orig.y) / 640;
		newRect.width = (Screen.width * orig.width) / 1136;
		newRect.height = (Screen.height * orig.height) / 640;
		return newRect;
	}

	// Resizes the texture according to the screen resolution.
	public static void ResizeGUITexture(GUITexture guiTexture){
		guiTexture.pixelInset = Resize(guiTexture.pixelInset);
	}

	public static void ResizeGUIText(GUIText guiText){
		// Scales the font by the screen height against 640, the layout's height.
		guiText.fontSize = (guiText.fontSize * Screen.height)/640;
	}
}
