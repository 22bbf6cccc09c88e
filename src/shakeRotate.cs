using UnityEngine;

/// <summary>
/// Shakes the gun: eases this object about the Z axis toward rotate degrees, covering rotateFloat
/// of the remaining gap each frame.
/// </summary>
public class shakeRotate : MonoBehaviour {
	public static float rotateFloat;
	public static float rotate;

	// Update is called once per frame
	void Update () {
		Quaternion target = Quaternion.AngleAxis(rotate,Vector3.forward);
		transform.rotation = Quaternion.Slerp(transform.rotation,target,rotateFloat);
	}
}
