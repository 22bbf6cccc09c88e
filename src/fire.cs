using UnityEngine;

public class fire : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The muzzle flash is flipped on X to match the mirrored view.
		if (_gameControl.mirror) {
			transform.localScale= new Vector3 (-1,1,1);
		}else{
			transform.localScale= new Vector3( 1,1,1);}
}//end start
}
