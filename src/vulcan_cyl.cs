using UnityEngine;

/// <summary>
/// The minigun's barrels: eases this object about the X axis toward pozicija steps of 60 degrees,
/// covering rotateFloat of the remaining gap each frame.
/// </summary>
public class vulcan_cyl : MonoBehaviour {
	public static float rotateFloat;
	public static int pozicija;

	// Update is called once per frame
	void Update () {
		Quaternion target = Quaternion.AngleAxis(pozicija * 60,Vector3.right);
		transform.rotation = Quaternion.Slerp(transform.rotation,target,rotateFloat);
	}
}
