/*
 * Loads the level named Home two seconds after the coroutine starts.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenController : MonoBehaviour {

  void Update() {
    StartCoroutine(WaitForSplashScreen());
  }

  IEnumerator WaitForSplashScreen() {
    yield return new WaitForSeconds(2f);
    Application.LoadLevel("Home");
  }
}
