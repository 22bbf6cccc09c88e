/*
 * Turns vertical swipes on this object into rifle fire-mode changes. A press records the start
 * point; a release normalizes the drag and, if it lies within 30 degrees of vertical, takes one
 * step. Down steps go from locked to auto to semi, and up steps go from semi to auto to locked.
 * Each step plays a clip on the "kocnica" animator and sets Control_Rifle.rafalBo and kocnicaOn.
 * Whichever branch fires first clears down, so one swipe makes at most one step.
 */
using UnityEngine;

public class kalasLock : MonoBehaviour {

	private bool locked ; 
	private bool semi ; 
	private bool auto; 
	private bool down ; 
	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;
	private Quaternion originalLocalRotation;
	private AudioSource zvuk; 
	private AudioSource zvukOff; 
	// Use this for initialization
	void OnEnable (){

		zvukOff = GameObject.Find("Click").GetComponent<AudioSource>(); 

		zvuk = GameObject.Find("kocnica").GetComponent<AudioSource>(); 
	}

	public AudioClip on; 
	public AudioClip off; 
	// Use this for initialization
	void Start () {
	
		locked = true; 
		down = false;
		Control.rafalBo = false; 
	}
	void OnMouseDown() {
		//save began touch 2d point
		firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);

		down = true; 
	}
	void OnMouseUp() {

		// The clip pitch halves while _gameControl.slowmo is set.
		if (_gameControl.slowmo == true) {
			zvuk.pitch = 0.5f; 
		} else {
			zvuk.pitch = 1f; 
		}
		
		//save ended touch 2d point
		secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
		
		//create vector from the two points
		currentSwipe =  new Vector2( secondPressPos.x - firstPressPos.x,secondPressPos.y - firstPressPos.y);
		
		//normalize the 2d vector
		currentSwipe.Normalize();
		// A unit vector with |x| below 0.5 lies within 30 degrees of vertical; (0.3, 0.95) counts
		// as up, while (0.7, 0.7) is ignored.
		if (down == true) {
			//swipe upwards
			if (currentSwipe.y > 0 && currentSwipe.x > -0.5 && currentSwipe.x < 0.5) {
				// Already locked: an up swipe only plays the off clip.
				if (Control_Rifle.kocnicaOn == true && down == true && locked == true) {
					zvuk.PlayOneShot(off); 
					down = false; 

					
					Debug.Log("up swipe");
				}

				
				
				if(semi == true && down == true){
					GameObject.Find("kocnica").GetComponent<Animator>().speed = 0.7f;
					GameObject.Find("kocnica").GetComponent<Animator>().Play("semi_auto");
					semi = false; 
					auto = true;
					
					Control_Rifle.rafalBo = true; 
					zvuk.PlayOneShot(on); 
					Debug.Log("semi_auto"); 
					down = false; 
					
				}
				
				
				// This follows the semi branch, but that branch clears down, so semi moves only as
				// far as auto in one swipe.
				if(auto == true && down == true)
				{
					GameObject.Find("kocnica").GetComponent<Animator>().speed = 0.7f;
					
					GameObject.Find("kocnica").GetComponent<Animator>().Play("auto_locked");
					down = false;
					auto = false; 
					locked = true; 
					Control_Rifle.rafalBo = false; 
					Control_Rifle.kocnicaOn = true; 
					Debug.Log("auto_locked");

					zvuk.PlayOneShot(on); 
				}
				
			}
			
			
			
			//swipe down
			if (currentSwipe.y < 0 && currentSwipe.x > -0.5 && currentSwipe.x < 0.5) {
				// From locked, a down swipe unlocks into auto and clears kocnicaOn.
				if (Control_Rifle.kocnicaOn == true && locked == true && down == true) {
					GameObject.Find("kocnica").GetComponent<Animator>().speed = 0.7f;
					GameObject.Find("kocnica").GetComponent<Animator>().Play("locked_auto");
					down = false; 
					locked = false; 
					auto = true; 
					Control_Rifle.rafalBo = true; 
					Control_Rifle.kocnicaOn = false; 
					Debug.Log("locked_auto"); 

					zvuk.PlayOneShot(on); 
					
					down = false; 
				}
				// Runs only if the locked branch did not fire, so locked moves only as far as auto
				// in one swipe.
				if (auto == true && down == true) {
					GameObject.Find("kocnica").GetComponent<Animator>().speed = 0.7f;
					GameObject.Find("kocnica").GetComponent<Animator>().Play("auto_semi");
					down = false;
					auto = false; 
					semi = true; 
					Control_Rifle.rafalBo = false; 
					Control_Rifle.kocnicaOn = false; 
					Debug.Log("auto_semi");
					zvuk.PlayOneShot(on); 	
				}
				// At semi, the last down step, only the off clip plays.
				if(semi == true && down == true){
					
					Debug.Log("swipe down");
					
					down = false; 
					
					
					zvuk.PlayOneShot(off); 
				}
			}
		}
	}
	
}
