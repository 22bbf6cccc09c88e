using UnityEngine;

[ExecuteInEditMode]
public class PixelDensityCamera : MonoBehaviour
{

	public float pixelsToUnits = 100f;

	// Update is called once per frame
	void Update ()
	{
		// Keeps one world unit at pixelsToUnits pixels; for example, a 1080-pixel-high screen at
		// 100 gives a size of 5.4. Also runs in edit mode.
		GetComponent<Camera>().orthographicSize = (Screen.height / pixelsToUnits) / 2f;
	}
}
