/*
 * Drives one casing object: its x scale follows the mirror setting, and unless Control.stuck is
 * set it plays one of three randomly chosen animations and its own sound 0.6 s later, at half
 * pitch in slow motion. When jammed it plays Stuck instead and waits for Update to remove it.
 */
using UnityEngine;
using System.Collections;

public class caura : MonoBehaviour {
	bool yes;
	Animator animacija;
	AudioSource Shell;
	AudioSource Shell1;
	AudioSource Shell2;
	AudioSource Shell3;

	public int randomNum=3;
	// Use this for initialization
	void Start () {
		if (_gameControl.mirror) {
			transform.localScale = new Vector3 (-1, 1, 1);
		} else {
			transform.localScale= new Vector3 (1, 1, 1);}
		Control.cauraOff=false;
		animacija = GetComponent<Animator> ();

		if (!Control.stuck){
			StartCoroutine("cauraWait");
			
			// The integer Range excludes 4, so the result is 1, 2 or 3.
			randomNum=UnityEngine.Random.Range(1,4);

			switch (randomNum){
			case 1 : animacija.Play ("caura");
				break;
			case 2: animacija.Play ("caura2");
				break;
			case 3: animacija.Play ("caura3");
				break;
			default: animacija.Play ("caura");
				break;
			}						
		}
		else {
			animacija.Play ("Stuck");
			yes=true;
		}
	}
	IEnumerator cauraWait(){
		
		if(_gameControl.slowmo){
			this.GetComponent<AudioSource>().pitch=0.5f;
		}else{
			this.GetComponent<AudioSource>().pitch=1f;
		}
		yield return new WaitForSeconds(0.6f);
		GetComponent<AudioSource>().Play ();
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!Control.stuck && yes) { // destroy the stuck casing once the jam is cleared
				yes = false; 
				Destroy(this.gameObject);
			}
	}
}
