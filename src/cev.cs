using UnityEngine;

/// <summary>
/// Eases this object about the X axis toward the angle in circle, covering half the remaining gap
/// each frame.
/// </summary>
public class cev : MonoBehaviour {
	public float circle;
	float rotateFloat = 0.5f;//(0 do 1)
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Quaternion target = Quaternion.AngleAxis(circle,Vector3.right);
		transform.rotation = Quaternion.Slerp(transform.rotation,target,rotateFloat);
	}
}
