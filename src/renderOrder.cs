using UnityEngine;

public class renderOrder : MonoBehaviour {

	public int rendererOrder;
	// Use this for initialization
	void Start () {
		// Applied once at Start; later changes to rendererOrder have no effect.
		GetComponent<Renderer>().sortingOrder = rendererOrder; 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
