/*
 * Tags its object "banner", and openHere opens the link held in _banner.currentUrl.
 */
using UnityEngine;

public class _bannerURL : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.tag = "banner"; 
	}

	public void openHere (){
		Application.OpenURL(_banner.currentUrl);
		Debug.LogWarning (_banner.currentUrl); 

	}
}
