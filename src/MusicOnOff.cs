using UnityEngine;

/// <summary>
/// Sound button: a tap switches the menu music off or on.
/// </summary>
public class MusicOnOff : MonoBehaviour {
	public static bool musicOn = true;

	void OnMouseDown () {
		musicOn = !musicOn;
		GameObject.Find ("menuMusic").GetComponent<AudioSource> ().mute = !musicOn;
	}
}
