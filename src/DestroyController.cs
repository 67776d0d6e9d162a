using UnityEngine;

public class DestroyController : MonoBehaviour {
		
	// Called when another GameObject enters the trigger; destroys a level pattern.
	void OnTriggerEnter2D(Collider2D CollisionObject) {
				
		// Destroys whichever object tagged LevelPattern is found first, whatever entered the
		// trigger.
		Destroy(GameObject.FindWithTag("LevelPattern"));
	}
}
