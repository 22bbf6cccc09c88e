using UnityEngine;
using System.Collections;

/// <summary>
/// The canvas buttons: the panels (settings, info, more games), the settings toggles, the way back
/// from a weapon or the carousel, and the interstitial ad.
/// </summary>
public class guicontrol : MonoBehaviour {
	public static bool settingsBool;
	public static bool infoOn;
	public static bool moreGamesActive;
	public static bool camOn;
	public static int P;

	public GameObject settingsPanel;
	public GameObject infoPanel;
	public GameObject moreGamesPanel;

	//reklama preko cijelog ekrana
	void reklama () {
		if (!Application.isEditor) {
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					activity.Call ("ShowInterstitial", string.Empty);
				}
			}
		}
	}

	void PozoviReklamu () {
		reklama ();
	}

	/// <summary>
	/// Closes the info panel and goes one screen back. Leaving a weapon destroys it, saves and
	/// reports the shot total and counts P. The screen changes a frame later, after _gameControl
	/// has finished handling this back press.
	/// </summary>
	public void CallIN () {
		infoOn = false;
		infoPanel.SetActive (false);
		if (_gameControl.menuInt == 2) {
			Destroy (GameObject.Find (swipeX.pozicija + "(Clone)"));
			_gplay.UpdateScore ();
			PlayerPrefs.Save ();
			P++;
		}
		StartCoroutine ("nazad");
	}

	IEnumerator nazad () {
		yield return null;
		if (_gameControl.menuInt == 2) {
			_gameControl.menuInt = 1;
		} else {
			_gameControl.menuInt = 0;
		}
	}

	//s odabira oružja na glavni meni
	public void back () {
		_gameControl.menuInt = 0;
		Destroy (GameObject.Find ("MeniRotate(Clone)"));
	}

	public void mGamesBooFALSE () {
		moreGamesActive = false;
		moreGamesPanel.SetActive (false);
	}

	public void mGamesBooTRUE () {
		moreGamesActive = true;
		moreGamesPanel.SetActive (true);
	}

	public void settingsOn () {
		settingsBool = true;
		settingsPanel.SetActive (true);
	}

	public void settingsOff () {
		settingsBool = false;
		settingsPanel.SetActive (false);
	}

	public void info () {
		infoOn = true;
		infoPanel.SetActive (true);
	}

	//opcije
	public void slowmoOnOff () {
		_gameControl.slowmo = !_gameControl.slowmo;
	}

	public void ammoOnOff () {
		_gameControl.ammo = !_gameControl.ammo;
	}

	public void flashOnOff () {
		_gameControl.flash = !_gameControl.flash;
	}

	public void vibrateOnOff () {
		_gameControl.vibrate = !_gameControl.vibrate;
	}

	public void rafalOnOff () {
		_gameControl.rafal = !_gameControl.rafal;
	}

	public void camOnOff () {
		camOn = !camOn;
	}

	public void mirrorOnOff () {
		_gameControl.mirror = !_gameControl.mirror;
		Control_Shotgun.mirotrig = true;
	}
}
