using UnityEngine;

/// <summary>
/// Same lever drag as gizmoAngle, but it cannot start while the gun is jammed and releasing has no
/// effect.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class gizmoUp : MonoBehaviour
{
	bool isOn;
	AudioSource TrigerAudio;
	
	// Minimum and maximum X values the point can be dragged to
	public float XlockMin;
	public float  XlockMax;
	public float y;
	Vector3 screenPoint;
	// Initial offset
	Vector3 offset;
	float lockedYPosition;
	Animator repet;
	GameObject objectB;
	void Start() {
		objectB = GameObject.Find ("kocnica");
		repet = objectB.GetComponent<Animator> ();
		TrigerAudio = GameObject.Find ("Click").GetComponent<AudioSource> ();

	}// Void Start

	void Update(){

		if (!Control.repetirOn) {

			if (_gameControl.mirror) {
				transform.localPosition = new Vector3 (Mathf.Clamp (transform.localPosition.x, XlockMin, XlockMax), y, 0f);
			} else
				transform.localPosition = new Vector3 (Mathf.Clamp (transform.localPosition.x, XlockMax, XlockMin), y, 0f);
		} else
			transform.localPosition = new Vector3 (Mathf.Clamp (transform.localPosition.x, XlockMax, XlockMax), y, 0f);

	
	}//update
	
	void OnMouseDown(){
		if (!guicontrol.settingsBool) {
			if (!Control.stuck) {
				
				isOn = true;
				GetComponent<Animator>().enabled=false;
				lockedYPosition = y;
				// Convert the center's position to the screen space
				screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
				
				
				// Store offset = gameobject world pos - mouse world pos
				offset = gameObject.transform.localPosition - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, lockedYPosition, screenPoint.z));						
			}else {

			}
			// The click plays on every touch outside settings, including when the drag was refused
			// because of a jam.
			TrigerAudio.Play();
		}
	}//void mouseDown
	
	void OnMouseDrag()
	{		
		// A refused press (jam or settings) starts no drag.
		if (!isOn) return;
		// Convert the current mouse position to world space and add the offset to get the new object position
		Vector3 curscreenPoint = new Vector3 (Input.mousePosition.x, lockedYPosition, screenPoint.z);
		Vector3 curposition = Camera.main.ScreenToWorldPoint (curscreenPoint) + offset;
		
		transform.localPosition = curposition;

			if (transform.localPosition.x <= -5.7) {
			 Control_Shotgun.kocnicaOn=true;
			}
			else
			{
			Control_Shotgun.kocnicaOn=false;
			}
		
	}//void OnMouseDrag
	
	
	void OnMouseUp()
	{
		isOn = false;
	}
		
}
