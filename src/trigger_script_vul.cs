using UnityEngine;
using System.Collections;

/// <summary>
/// The minigun's trigger. Held down with the barrels spun up (lock_auto), the clip up and rounds on
/// the belt, it fires every 0.08 s (750 rpm); otherwise it clicks. Releasing stops.
/// </summary>
public class trigger_script_vul : MonoBehaviour {
	public static int bulletfired;
	public AudioClip pucanj;
	public AudioClip prazan;
	public GameObject redenik;
	public GameObject plamen;
	AudioSource aud;
	bullets_vul metci;

	void Start () {
		aud = GetComponent<AudioSource> ();
		metci = GameObject.Find ("gui_bullets").GetComponent<bullets_vul> ();
		redenikOn ();
	}

	//redenik se vidi dok je spremnik gore i ima metaka
	void redenikOn () {
		redenik.SetActive (clip_script_vul.clip && bullets_vul.Bullets > 0);
	}

	bool moze () {
		return lock_script_vul.lock_auto && clip_script_vul.clip && bullets_vul.Bullets > 0;
	}

	void OnMouseDown () {
		if (moze ()) {
			StartCoroutine ("pucaj");
		} else {
			aud.PlayOneShot (prazan);
		}
	}

	void OnMouseUp () {
		StopCoroutine ("pucaj");
	}

	IEnumerator pucaj () {
		while (moze ()) {
			metci.set_bulets (bullets_vul.Bullets - 1);
			bulletfired++;
			_gplay.ukupnometkova++;
			vulcan_cyl.pozicija++;
			aud.PlayOneShot (pucanj);
			plamen.GetComponent<ParticleSystem> ().Emit (1);
			yield return new WaitForSeconds (0.08f);
		}
		redenikOn ();
	}
}
