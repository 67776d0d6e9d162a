using UnityEngine;
using System.Collections.Generic;

// This class sends the touch messages to the GameObjects under the player's fingers. It goes on the
// camera of each scene with buttons.
public class TouchController : MonoBehaviour {

	// The GameObject each finger pressed, by finger id, until the finger is lifted or slides off it.
	private Dictionary<int, GameObject> TouchedObjects = new Dictionary<int, GameObject>();

	// Update is called once per frame
	void Update () {

		for (int i = 0; i < Input.touchCount; i++){
			Touch MyTouch = Input.GetTouch(i);
			Collider2D Hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(MyTouch.position));
			GameObject HitObject = Hit ? Hit.gameObject : null;
			GameObject TouchedObject;
			TouchedObjects.TryGetValue(MyTouch.fingerId, out TouchedObject);

			if (MyTouch.phase == TouchPhase.Began){
				if (HitObject){
					TouchedObjects[MyTouch.fingerId] = HitObject;
					HitObject.SendMessage("OnTouchDown", SendMessageOptions.DontRequireReceiver);
				}
			} else if (TouchedObject){
				// A finger that slides off the GameObject while held exits it once and is then
				// forgotten, so lifting it later sends nothing.
				if (HitObject != TouchedObject || MyTouch.phase == TouchPhase.Canceled){
					TouchedObjects.Remove(MyTouch.fingerId);
					TouchedObject.SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
				} else if (MyTouch.phase == TouchPhase.Ended){
					TouchedObjects.Remove(MyTouch.fingerId);
					TouchedObject.SendMessage("OnTouchUp", SendMessageOptions.DontRequireReceiver);
				} else {
					TouchedObject.SendMessage("OnTouchStay", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
