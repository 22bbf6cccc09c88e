using UnityEngine;

/// <summary>
/// Camera view option on the main camera; Ogled tells whether it is on.
/// </summary>
public class Mirror : MonoBehaviour {
	public static bool Ogled;

	void OnEnable () {
		Ogled = true;
	}

	void OnDisable () {
		Ogled = false;
	}
}
