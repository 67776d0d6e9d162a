using UnityEngine;

public class BannerHideController : MonoBehaviour {

	public static bool IsBannerHidden;
	
	// Awake is called when GameObject is initialized.
	void Awake () {
		// Stays true from Awake until this component is disabled.
		IsBannerHidden = true;
	}

	void OnDisable () {
		IsBannerHidden = false;
	}
}
