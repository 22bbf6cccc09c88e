/*
 * Makes this object a handle dragged only along its local x axis. OnMouseDown freezes its animator
 * and records the pointer offset. OnMouseDrag moves the handle, sends metakOn to Telo, and once it
 * is pulled below XlockMax sends repetirDown, metakOn and repetirReflection. OnMouseUp restarts
 * the repetir animation after a full pull. Update clamps the position every frame, and while the
 * weapon is jammed a press sends recoil instead.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class gizmo : MonoBehaviour
{
	public static bool isOn=false;
	AudioSource TrigerAudio;

	// Minimum and maximum X values the point can be dragged to
	public float XlockMin;
	public float  XlockMax;
	Vector3 screenPoint;
	// Initial offset
	Vector3 offset;
	float lockedYPosition;
	public bool machine;
	SpriteRenderer metakCevS;
	Animator repet;
	GameObject objectB;
	GameObject metakCev;
	GameObject Parent;
	float Skala;
	
	void Start() {
		Control.firstRecoil=true;
		Control_Rifle.firstRecoil=true;
		objectB = GameObject.Find ("Telo");
		repet = GetComponent<Animator> ();
		TrigerAudio = GameObject.Find ("Click").GetComponent<AudioSource> ();
		// Skala is the grandparent's x scale; a non-machine drag divides by it, e.g. a position of
		// 3 with Skala 2 becomes 1.5.
		Parent = this.gameObject.transform.parent.parent.gameObject;
		Skala = Parent.GetComponent<Transform> ().localScale.x;

		Control.zadnjiMetak = false;
	}// Void Start


	void Update(){

		// Limits are passed in swapped order when mirrored. The handle is pinned at XlockMax only
		// when both Control and Control_Rifle have repetirOn set.
		if (!Control.repetirOn || !Control_Rifle.repetirOn) {

			if (_gameControl.mirror) {
				transform.localPosition = new Vector3 (Mathf.Clamp (transform.localPosition.x, XlockMin, XlockMax), 0f, 0f);
			} else
				transform.localPosition = new Vector3 (Mathf.Clamp (transform.localPosition.x, XlockMax, XlockMin), 0f, 0f);
		} else
			transform.localPosition = new Vector3 (Mathf.Clamp (transform.localPosition.x, XlockMax, XlockMax), 0f, 0f);
	
	}//update

	void OnMouseDown(){
		if (!guicontrol.settingsBool) {
			if (!Control.stuck) {
				
				isOn = true;
				
				shakeRotate.rotateFloat = 0.1f;
				shakeRotate.rotate = 1f;
				if (machine) {
					shakeRotate.rotate = 0f;
				}
			repet.speed = 0;
			GetComponent<Animator>().enabled=false;
			// A fixed screen y of 0 means only horizontal pointer movement affects the drag.
			lockedYPosition = 0f;
			// Convert the center's position to the screen space
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			
			// Store offset = gameobject world pos - mouse world pos
			offset = gameObject.transform.localPosition - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, lockedYPosition, screenPoint.z));						
				
			}else {
			objectB = GameObject.Find("Telo");
		objectB.SendMessage("recoil");
			}
		}
	}//void mouseDown
	
	void OnMouseDrag()
	{		
		// Convert the current mouse position to world space and add the offset to get the new object position
		Vector3 curscreenPoint = new Vector3 (Input.mousePosition.x, lockedYPosition, screenPoint.z);
		Vector3 curposition = Camera.main.ScreenToWorldPoint (curscreenPoint) + offset;
		
		if (!machine) {
			if (!Control.zadnjiMetak) {
				transform.localPosition = curposition / Skala;

			}
			else transform.localPosition=curposition*1.01f;
		} else
			transform.localPosition = curposition;
		
		
		// Try to load a casing
		if (isOn) {
			// Loading needs rounds left and firstRecoil cleared on Control or Control_Rifle. With
			// ammo off, Control.zadnjiMetak blocks it; with ammo on, Control.dugmeOn does.
			if ((Control.brojmetkova>0 && !Control.firstRecoil)||(Control_Rifle.brojmetkova>0 && !Control_Rifle.firstRecoil)) {
				if (!_gameControl.ammo) {
					if (!Control.zadnjiMetak) {
						objectB.SendMessage ("metakOn");
					}
				}
				else if (!Control.dugmeOn)
						objectB.SendMessage("metakOn");
				}
			
			// Mouse events run before Update's clamp, so the position can pass XlockMax here.
			// Clearing isOn makes these messages fire once per press.
			if (transform.localPosition.x < XlockMax){
				isOn = false;
				objectB = GameObject.Find ("Telo");
				objectB.SendMessage("repetirDown");
				objectB.SendMessage ("metakOn");
				objectB.SendMessage ("repetirReflection");

				shakeRotate.rotateFloat = 0.1f;
				shakeRotate.rotate = 3f;
				if (machine) {
					shakeRotate.rotate = 1f;
					}
				}
			}
		
	}//void OnMouseDrag

	
	void OnMouseUp()
	{
		isOn = false;
		GetComponent<Animator>().enabled=true;
		shakeRotate.rotateFloat = 0.1f;
		shakeRotate.rotate = 0f;
		// Only a pull that ended at or below XlockMax restarts the animation OnMouseDown had
		// frozen, at speed 0.1.
		if (transform.localPosition.x <= XlockMax){
			repet.speed = 0.1f;
			repet.Play("repetir");			
			Control.zadnjiMetak=false;
			Debug.Log("zadnjiMetak je "+ Control.zadnjiMetak);
		}
	}//void OnMouseUp
		
}
