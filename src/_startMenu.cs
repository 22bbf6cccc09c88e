/*
 * Turns a release over the weapons object into the move to screen 1. Update casts a ray from the
 * main camera through the pointer, and if it hits a 3D collider with the same name as weapons
 * while neither the info nor the more-games view is open, it clears revoBool and sets menuInt to
 * 1, which _gameControl.Update turns into a loading run. Presses and releases swap the
 * HandGunsButtOn sprite, and the menu sound plays 0.3 s after Start.
 */
using UnityEngine;
using System.Collections;

public class _startMenu : MonoBehaviour {

	public GameObject weapons;

	public GameObject MeniRotate;

	public Sprite S0;
	public Sprite S1;
	private AudioSource OnMenuSwitch;
	private AudioSource OnStartSound;
	void Start () {
		OnMenuSwitch = GameObject.Find("ClipAudio").GetComponent<AudioSource>();
		OnStartSound = GameObject.Find("MenuAudio").GetComponent<AudioSource>();
		StartCoroutine(FirstSound());
		}

	private IEnumerator FirstSound(){
		yield return new WaitForSeconds(0.3f);
		OnStartSound.Play();
	}
	
	void OnMouseDown () {
		GameObject.Find("HandGunsButtOn").GetComponent<SpriteRenderer>().sprite = S1;
		Debug.Log("down");
	}
	void OnMouseUp () {
		GameObject.Find("HandGunsButtOn").GetComponent<SpriteRenderer>().sprite = S0;
		Debug.Log("UP");
	}
	
	void Update () {
		if (Input.GetMouseButtonUp (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit) && !guicontrol.infoOn && hit.collider.gameObject.name == weapons.name && !guicontrol.moreGamesActive) { 
				_gameControl.revoBool = false;
				_gameControl.menuInt = 1;
				OnMenuSwitch.Play();
				GameObject.Find("HandGunsButtOn").GetComponent<SpriteRenderer>().sprite = S1;
			} 
		}
	}		
}
