using UnityEngine;

public class KillPlayerController : MonoBehaviour {
	
	// Called when the player enter on a new GameObject.
	void OnTriggerEnter2D(Collider2D CollisionObject){
		
		if(CollisionObject.CompareTag("Player")){				
			// Ends the run at once, whatever energy is left.
			Application.LoadLevel ("GameOver");
		}
	}
}
