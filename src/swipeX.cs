using UnityEngine;

/// <summary>
/// The carousel position 1..11 of the chosen weapon; Enter starts that weapon.
/// </summary>
public class swipeX : MonoBehaviour {
	public static int pozicija = 1;

	void Start () {
		//zadnje odabrano oružje
		if (PlayerPrefs.HasKey ("pozOruzja")) {
			pozicija = PlayerPrefs.GetInt ("pozOruzja");
		}
	}

	void Enter () {
		_gameControl.menuInt = 2;
	}
}
