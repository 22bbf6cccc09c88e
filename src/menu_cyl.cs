using UnityEngine;
using System.Collections;
/// <summary>
/// Start and Update also run in the editor, so the Slerp rotation applies while editing.
/// </summary>
[ExecuteInEditMode]
public class menu_cyl : MonoBehaviour {
	
	private float rotateFloat = 0.5f; 	// Faktor za lagano okretanje oružja od pozicije do pozicije
	/// <summary>
	/// Read when the component is created, not at Start.
	/// </summary>
	private string ime = swipeX.pozicija.ToString(); //Spremimo trenutnu vrijednost pozicije oružja
	public int broj; 
	
	
	
	private Animator animator;
	public float circle;
	private float xScale;
	private float yScale;
	private int pozz;
	public static bool kupiti; 
	public bool isChecked;
	public static bool bought;
	public static bool imgChecked;
	
	GameObject nesto; 
	public SpriteRenderer UnlockSp;
	public static bool change; 
	// Use this for initialization
	void Start () {
		
		imgChecked = false; 
		UnlockSp = transform.Find ("go_pro").GetComponent<SpriteRenderer>();
		
		StartCoroutine(CheckImages());
		
		xScale    = GetComponent<Transform>().localScale.x;
		yScale    = GetComponent <Transform>().localScale.y;

		pozz = swipeX.pozicija;


	}
	IEnumerator CheckImages() {
		
		// Defers the check by at least one frame.
		yield return new WaitForSeconds(0.003f); 
		goProImg (); 
	}

	public void goProImg(){
		
		//Kroz sve namješteno u playerPrefs se provjerava isChecked(otvorenost)oružja
		if (PlayerPrefs.HasKey("kupiti")) {
			// Every instance reads the same "kupiti" key, so all share one locked state. Without
			// the key, isChecked keeps its serialised value.
			isChecked = PlayerPrefs.GetInt("kupiti") > 0;
		} 
		
		if (isChecked == true) {
			UnlockSp.enabled = true; 
			
		} else {
			UnlockSp.enabled = false;  
		}
		
	}//Kraj metode goProImg
	
	
	
	// Update is called once per frame
	void Update (){
		
		// While change is true, prefs are re-read every frame.
		if (change == true) {
			goProImg (); 
		}
		
		
		// A fixed 0.5 factor halves the remaining angle each frame: 40 degrees off becomes 20,
		// then 10. The speed therefore depends on frame rate.
		Quaternion target = Quaternion.AngleAxis (circle, Vector3.right);
		// Dampen towards the target rotation
		transform.rotation = Quaternion.Slerp (transform.rotation, target, rotateFloat);
		
	}
}
