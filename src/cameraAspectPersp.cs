/*
 * On enable, sets the main camera's field of view by aspect ratio.
 */
using UnityEngine;

public class cameraAspectPersp : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		
		// A ratio of 1.78 (16:9) gives 93, 1.6 gives 98, and 1.33 (4:3) falls through to 110.
		if (Camera.main.aspect >= 1.7) {
			Debug.Log ("16:9"); 
			GameObject.Find ("Main Camera").GetComponent<Camera> ().fieldOfView = 93;
		} else if (Camera.main.aspect >= 1.5) {
			Debug.Log ("16:10"); 
			GameObject.Find ("Main Camera").GetComponent<Camera> ().fieldOfView = 98;
		} else {
			Debug.Log ("4:3"); 
			GameObject.Find ("Main Camera").GetComponent<Camera> ().fieldOfView = 110;
		}


	}


}
