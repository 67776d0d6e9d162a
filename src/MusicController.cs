using UnityEngine;

public class MusicController : MonoBehaviour {

	// Awake is called when GameObject is initialized.
	void Awake (){
		audio.Stop ();
		// The music keeps playing across scene loads.
		DontDestroyOnLoad(gameObject);
	}

	// Update is called once per frame
	void Update () {
		// The clip restarts whenever it ends.
		if (!audio.isPlaying){
			audio.Play();
			print ("PLAY SOUND");
		} 
	}
}
