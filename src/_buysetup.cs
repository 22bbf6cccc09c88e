using UnityEngine;
using UnityEngine.Purchasing;

public class _buysetup : MonoBehaviour
{

	public static bool  isbought;
	// Use this for initialization
	void Start () {

		//Ovdje se provjeravaju sve namjestke u playerPrefs (podaci iskoristeni za kupovinu)
		if (PlayerPrefs.HasKey ("kupiti")) {
			// A negative stored "kupiti" marks the item bought.
			isbought = PlayerPrefs.GetInt ("kupiti") < 0;
		} 
		if (PlayerPrefs.HasKey ("kupljenaAplikacija")) {
			detectSwipe.kupljenaApp = PlayerPrefs.GetInt ("kupljenaAplikacija") > 0;
		} else {
	
			detectSwipe.kupljenaApp = false; 
		}

		// An app purchase always implies bought, whatever "kupiti" held.
		if (detectSwipe.kupljenaApp) {
			isbought = true; 
		}
	}
}
