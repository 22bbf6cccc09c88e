using UnityEngine;

/// <summary>
/// Safety lever dragged along X at a fixed height y; local X at or below -5.7 counts as engaged.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class gizmoAngle : MonoBehaviour
{
	bool isOn;
	AudioSource TrigerAudio;
	AudioSource kocnicaAudio;
	public AudioClip mosha;
	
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
		Control.repetirOn = false;
		Control_Rifle.repetirOn = false;
		objectB = GameObject.Find ("kocnica");
		repet = objectB.GetComponent<Animator> ();
		TrigerAudio = GameObject.Find ("Click").GetComponent<AudioSource> ();
		kocnicaAudio = GameObject.Find ("kocnica").GetComponent<AudioSource> ();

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
			isOn = true;
			GetComponent<Animator>().enabled=false;
			lockedYPosition = y;
			// Convert the center's position to the screen space
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			
			// Store offset = gameobject world pos - mouse world pos
			offset = gameObject.transform.localPosition - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, lockedYPosition, screenPoint.z));
		
			TrigerAudio.Play();
		}
	}//void mouseDown
	
	void OnMouseDrag()
	{		
		// A press refused while settings are open starts no drag.
		if (!isOn) return;
		// Convert the current mouse position to world space and add the offset to get the new object position
		Vector3 curscreenPoint = new Vector3 (Input.mousePosition.x, lockedYPosition, screenPoint.z);
		Vector3 curposition = Camera.main.ScreenToWorldPoint (curscreenPoint) + offset;

		transform.localPosition = curposition;

		// Control_Shotgun.kocnicaOn is updated continuously while dragging, so it always matches
		// the current lever position.
		if (transform.localPosition.x <= -5.7) {
			 Control_Shotgun.kocnicaOn=true;
		}
		else
		{
			Control_Shotgun.kocnicaOn=false;
		}
	}
	
	
	void OnMouseUp()
	{
		isOn = false;
		// Engaging plays the mosha clip at full volume; releasing anywhere else plays the source's
		// default clip.
		if (transform.localPosition.x <= -5.7) {
			Control_Shotgun.kocnicaOn=true;
			kocnicaAudio.volume=1f;
			kocnicaAudio.PlayOneShot(mosha);
		}
		else {
			Control_Shotgun.kocnicaOn=false;
			kocnicaAudio.Play();
		}

	}
		
}
