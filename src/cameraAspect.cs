/*
 * On enable, sets the main camera's orthographic size by aspect ratio.
 */
using UnityEngine;

public class cameraAspect : MonoBehaviour {


	// Use this for initialization
	void OnEnable () {

		// A ratio of 1.78 (16:9) gives 5, 1.6 gives 6, and 1.33 (4:3) falls through to 7.
		if (Camera.main.aspect >= 1.7) {
			Debug.Log ("16:9"); 
			GameObject.Find ("Main Camera").GetComponent<Camera> ().orthographicSize = 5;
		} else if (Camera.main.aspect >= 1.5) {
			Debug.Log ("16:10"); 
			GameObject.Find ("Main Camera").GetComponent<Camera> ().orthographicSize = 6;
		} else {
			Debug.Log ("4:3"); 
			GameObject.Find ("Main Camera").GetComponent<Camera> ().orthographicSize = 7;
		}
	}
}
