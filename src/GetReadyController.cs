using UnityEngine;
using System.Collections;

public class GetReadyController : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// A new timer starts every frame; the first to finish, after 3 s, destroys the object.
		StartCoroutine (DestroyGameObjectTimer ());
	}

	// Destroy the current GameObject after the specified time
	IEnumerator DestroyGameObjectTimer(){
		yield return new WaitForSeconds (3.0f);
		Destroy (gameObject);
	}
}
