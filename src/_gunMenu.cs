/*
 * Keeps _gameControl.gunNum cycling through 1 to elements. gunPlus and gunMinus step it with
 * wrap-around and record the direction in right; e.g. with 5 elements, gunPlus from 5 gives 1.
 * Update pulls any out-of-range value, such as a starting 0, back inside.
 */
using UnityEngine;

public class _gunMenu : MonoBehaviour {
	public int elements;
	public static bool right;
	int rand;
	bool firstTime;
	
	// Use this for initialization
	void Start () {
	
		}
	
	// Update is called once per frame
	void Update () {
		if (_gameControl.gunNum < 1) {
			_gameControl.gunNum = elements;
		}
		if (_gameControl.gunNum > elements) {
			_gameControl.gunNum = 1;
		}
	}
	
	public void gunPlus(){
		right = true;
		if (_gameControl.gunNum < elements) {
			_gameControl.gunNum ++;
		}
		else
			_gameControl.gunNum = 1;
	}
	
	public void gunMinus(){       
		right = false;
		if (_gameControl.gunNum > 1) {
			_gameControl.gunNum --;
		} else
			_gameControl.gunNum = elements;
	}
}
