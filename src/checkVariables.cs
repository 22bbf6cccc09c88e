/*
 * Draws two labels showing the purchase flags from _buysetup and detectSwipe.
 */
using UnityEngine;

public class checkVariables : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI (){
		GUI.Label (new Rect (50,210,100,100),"isbought je " + _buysetup.isbought ); 
		GUI.Label (new Rect (50,250,100,100),"kupljenaApp je " + detectSwipe.kupljenaApp); 
	}
}
