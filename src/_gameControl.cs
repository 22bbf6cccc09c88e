/*
 * Runs the app's screen flow from the static menuInt, whose values 0 to 3 are handled and which
 * any script may set. Update notices each change against smalMenuInt and restarts the loading
 * coroutine. After a short delay, loading builds or destroys the menu and weapon prefabs for that
 * screen and shows or hides the Android banner. The public static flags such as slowmo, mirror and
 * ammo are shared with the weapon scripts, and Update applies slow motion and routes the Escape
 * key per screen. Android calls go through UnityPlayer's currentActivity and are skipped in the
 * editor.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class _gameControl : MonoBehaviour {
	bool bannerBool;
	public static int BulletNum;
	public static int gunNum;
	public static bool load;
	public static int menuInt;
	public int smalMenuInt;
	public static bool revoBool;
	public static bool slowmo;
	public static bool ammo;
	public static bool flash;
	public static bool vibrate;
	public static bool mirror;
	public static bool rafal;
	bool advOnStart;
	public GameObject DescrObj;
    bool dialogOn;
    int rand;
    bool nijeKupljena;
    public static bool runonce = true;

    public GameObject panelExit;
    public GameObject moreGamesPanel;
    public static string stat;
	void OnEnable () {

	}



    /// <summary>
    /// Sets detectSwipe.pro to false and both _buysetup.isbought and detectSwipe.kupljenaApp to
    /// true, then saves them, so "kupiti" is stored as 0 and "kupljenaAplikacija" as 1. With these
    /// flags set, loading and Escape on screen 2 no longer call reklama or ShowBanner.
    /// </summary>
    public void Kupljena(){
       
        detectSwipe.pro=false;
        _buysetup.isbought=true;


        PlayerPrefs.SetInt("kupiti", (detectSwipe.pro ? 1 : 0));
        PlayerPrefs.Save();
        Debug.Log("pro = " + detectSwipe.pro);
        detectSwipe.kupljenaApp = true;
        PlayerPrefs.SetInt("kupljenaAplikacija", (detectSwipe.kupljenaApp ? 1 : 0));
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Deletes "kupiti", so the next Start leaves nijeKupljena at its default, and on screen 1
    /// sends back to the Canvas.
    /// </summary>
    public void Ponistena(){
        PlayerPrefs.DeleteKey("kupiti");
        PlayerPrefs.Save();
        Debug.Log("kupiti = ");
        if (menuInt==1){
            GameObject.Find("Canvas").gameObject.SendMessage("back");
        }
    }

    // Use this for initialization
    void Start () {

// Picks the orthographic size from the aspect ratio: 16:9 (about 1.78) gives 5, 3:2 (1.5) gives 6,
// and anything narrower, such as 4:3 (about 1.33), gives 7. Loading repeats this choice for screen
// 2.
if(Camera.main.aspect>=1.7){
	GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=5;}
	else if(Camera.main.aspect>=1.5){
	GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=6;	}
	else{
		GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=7;	}


       advOnStart = false;
        if (PlayerPrefs.HasKey ("kupiti")) {
			nijeKupljena = (PlayerPrefs.GetInt ("kupiti") > 0);
        }
	// rand keeps its default 0, so gunNum starts at 0 until _gunMenu.Update wraps it to its
	// element count.
	gunNum = rand;
    // Builds the first screen directly, since Update only restarts loading when menuInt differs
    // from smalMenuInt.
    StartCoroutine ("loading");
	// The integer Range excludes its upper bound, so BulletNum is 1 to 5.
	BulletNum = UnityEngine.Random.Range(1,6);
	Mirror.Ogled = false;
	PlayerPrefs.SetInt ("Ogled", (Mirror.Ogled ? 1 : 0));
	PlayerPrefs.Save ();
    }//startEnd

	// Update is called once per frame
	void Update () {
	
		// Slow motion applies only on screen 3 with settings closed. fixedDeltaTime scales with
		// timeScale, e.g. 0.02 × 0.25 = 0.005 s, so physics still steps the same number of times
		// per game second. Every other case resets both values each frame.
		if (slowmo) {
			if (menuInt == 3 && !guicontrol.settingsBool){
			Time.timeScale = 0.25f ;
			Time.fixedDeltaTime = 0.02F * Time.timeScale;
		}else{Time.timeScale = 1 ;
			Time.fixedDeltaTime = 0.02F * Time.timeScale;}
		}else{Time.timeScale = 1 ;
			Time.fixedDeltaTime = 0.02F * Time.timeScale;}
	
				// With settings open, Escape only closes them; otherwise its action depends on the
				// screen.
				if (Input.GetKeyDown(KeyCode.Escape)) { 
			if (!guicontrol.settingsBool) {
					if (menuInt == 2) {	
						GameObject.Find ("Canvas").SendMessage ("CallIN");
					// Once guicontrol.P reaches 4, an unbought app gets reklama and the count
					// restarts at 0.
					if (guicontrol.P >= 4 ) {
						if (!_buysetup.isbought) {
							GameObject.Find ("Canvas").SendMessage ("reklama");
							guicontrol.P = 0;
							Debug.Log ("REKLAMA!!!!!!");
						} else
							Debug.Log ("KUPLJENA");

						}
					}
					// On screen 1 an open more-games panel is closed first. Otherwise Escape
					// returns to screen 0, or sends CallIN if the info view is open, and in both
					// cases destroys the weapon and MeniRotate clones.
					if (menuInt == 1) { 
					
					if (moreGamesPanel.activeInHierarchy){
						moreGamesPanel.SetActive(false);
						GameObject.Find("Canvas").gameObject.SendMessage("mGamesBooFALSE");
					}else{
						if(!guicontrol.infoOn){
						menuInt = 0;
						}else{
					GameObject.Find ("Canvas").SendMessage ("CallIN");
						}
						Destroy (GameObject.Find (swipeX.pozicija + "(Clone)"));
						Destroy (GameObject.Find ("MeniRotate(Clone)"));
					}
						
				}	else if
						(menuInt == 0) {				
					if (moreGamesPanel.activeInHierarchy) {
						moreGamesPanel.SetActive(false);
						GameObject.Find("Canvas").gameObject.SendMessage("mGamesBooFALSE");
					} else {
							if (guicontrol.infoOn==false) {
								// dialogOn pairs Escape presses: the first shows panelExit and
								// removes the menu, and the next hides it through RemoveExitPanel.
								// The flag flips only after WaitForBool's delay.
								if (dialogOn) {
								RemoveExitPanel ();
								} else {
									panelExit.SetActive (true);
									Destroy (GameObject.Find ("Menu(Clone)")); 
									StartCoroutine ("WaitForBool");
								}
						} else {
					GameObject.Find ("Canvas").SendMessage ("CallIN");
							Mirror.Ogled = false;
							PlayerPrefs.SetInt ("Ogl", (Mirror.Ogled ? 1 : 0));
							PlayerPrefs.Save ();
							guicontrol.infoOn=false;
						}
						if (GameObject.Find (swipeX.pozicija + "(Clone)") != null) {
							Destroy (GameObject.Find (swipeX.pozicija + "(Clone)"));
							Debug.Log (" Destroy (GameObject.Find (swipeX.pozicija + \"(Clone)\") ");
						}	
				}
				}
			}
			else
			{
				guicontrol.settingsBool=false;
				GameObject.Find("Canvas").SendMessage("settingsOff");
			}
		}

		// Each change to menuInt, from any script, starts loading once. Loading then acts on the
		// value menuInt holds when its 0.212 s wait ends.
		if (smalMenuInt != menuInt) {
			smalMenuInt=menuInt;
		StartCoroutine("loading");
		}
	}

	public void ExitGame(){
		Application.Quit();
		Debug.Log("EXIT");
	}

	/// <summary>
	/// Recreates the menu prefab under this object if none exists, hides the exit panel and
	/// schedules the dialogOn flip.
	/// </summary>
	public void RemoveExitPanel(){
		if (GameObject.Find ("Menu(Clone)") == null) {
			GameObject menu = Instantiate (Resources.Load ("Menu")) as GameObject;
			
			menu.transform.parent = transform;
		}
		panelExit.SetActive (false);
		StartCoroutine ("WaitForBool");
	}
	IEnumerator WaitForBool(){
		yield return new WaitForSeconds(0.05f);
		dialogOn = !dialogOn;	
	}

	/// <summary>
	/// Builds the screen given by menuInt: screen 3 only sets load, screen 2 loads the chosen
	/// weapon, screen 1 the MeniRotate view, and screen 0 the main menu.
	/// </summary>
	IEnumerator loading() {
	yield return new WaitForSeconds (0.212f);
		switch (menuInt)
		{
		case 3:
			load = true;
			break;
		case 2:
			bannerBool = false;

			if (guicontrol.camOn) {
				GameObject.Find ("Main Camera").GetComponent<Mirror> ().enabled = true;
				Debug.Log ("cam true");
			}
			load = true;
			if(Camera.main.aspect>=1.7){
				GameObject.Find ("Canvas").GetComponent<Animator>().Play("panelAnim");
				GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=5;
			}
			else if(Camera.main.aspect>=1.5){
				GameObject.Find ("Canvas").GetComponent<Animator>().Play("panelAnim");
				GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=6;
			}
			else{
				GameObject.Find ("Canvas").GetComponent<Animator>().Play("panelAnim43");
				GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize=7;			
			}

			// advOnStart limits this reklama call to the first screen-2 load after Start.
			if (!advOnStart) {
				if (!detectSwipe.kupljenaApp) {
					if (!_buysetup.isbought) {
						GameObject.Find ("Canvas").SendMessage ("reklama");
						advOnStart = true;
						Debug.Log ("Free");
					}
				} else {
					Debug.Log ("KUPLJENA");
				}
			}

			yield return new WaitForSeconds (0.15f);
			{
				// The prefab name comes from swipeX.pozicija and must exist under a Resources
				// folder. Its clone name, which ends in (Clone), is kept in stat and passed to the
				// activity call below.
				GameObject go = Instantiate (Resources.Load (swipeX.pozicija.ToString())) as GameObject;
				
				go.transform.parent = GameObject.Find ("TheGame").transform;
				stat = go.transform.name;
			}

			Debug.Log("flurry info = "+ stat );

			Destroy(GameObject.Find("MeniRotate(Clone)"));

			if (!Application.isEditor) {
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
						obj_Activity.Call ("HideBanner", String.Empty);
					}
				}
			}
			if (!Application.isEditor) {
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
						obj_Activity.Call ("callFlurry_single","Redni Broj:"+ stat);
					}
				}
			}
			break;
		case 1:
			load = true;
			bannerBool = true;
			// When revoBool is set, screen 1 is skipped by switching to 0, which Update picks up
			// on the next frame and loads the main menu.
			if (!revoBool) {
				
				Destroy(GameObject.Find (gunNum + "(Clone)"));
				Destroy (GameObject.Find ("HandgunMenu(Clone)"));
				Destroy (GameObject.Find ("Menu(Clone)"));
				GameObject go1 = Instantiate (Resources.Load ("MeniRotate")) as GameObject;			
				go1.transform.parent = transform;

				if (!detectSwipe.kupljenaApp && !_buysetup.isbought) {
					if (!Application.isEditor) {
						using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
							using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
								obj_Activity.Call ("ShowBanner", String.Empty);
							}
						}
					}
				}
			} else {
				menuInt=0;
			}
			
			break;
		case 0:
				bannerBool = true;
		load = true;
			revoBool = false;
			Destroy(GameObject.Find (gunNum + "R(Clone)"));
			Destroy (GameObject.Find ("RevolverMenu(Clone)"));
				Destroy (GameObject.Find ("HandgunMenu(Clone)"));
				Destroy (GameObject.Find ("Menu(Clone)"));
				// Destroy is deferred until the current frame finishes, so this wait lets the Menu
				// clone destroyed above vanish. Without it, the null check below would still find
				// that clone and no new menu would be built.
				yield return new WaitForEndOfFrame();
			
				Destroy(GameObject.Find (gunNum + "(Clone)"));
			

			if (GameObject.Find ("Menu(Clone)") == null) {
				GameObject go = Instantiate (Resources.Load ("Menu")) as GameObject;
				
				go.transform.parent = transform;
			}

				if (GameObject.Find (swipeX.pozicija + "(Clone)") != null) {
					Destroy (GameObject.Find (swipeX.pozicija + "(Clone)"));
					Debug.Log (" Destroy (GameObject.Find (swipeX.pozicija + \"(Clone)\") ");
				}	
		
				// The Mirror component that screen 2 may enable is switched off on the main menu.
				GameObject.Find ("Main Camera").GetComponent<Mirror> ().enabled = false;

			if (!detectSwipe.kupljenaApp && !_buysetup.isbought) {
				if (!Application.isEditor) {
					using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
						using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
							obj_Activity.Call ("ShowBanner", String.Empty);
						}
					}
				}
				}
			break;
		}
	}

	public void OpisOff(){
		DescrObj.SetActive (false);
	}
	public void OpisOn(){
		DescrObj.SetActive(true);
	}
				
	/// <summary>
	/// After 0.2 s, hides the banner when bannerBool is false, and otherwise shows it unless the
	/// app is marked bought. bannerBool is true on screens 0 and 1 and false on screen 2.
	/// </summary>
	IEnumerator banner(){
		yield return new WaitForSeconds(0.2f);
			if (!bannerBool) {
			Debug.Log("NE");
			if (!Application.isEditor) {
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
						
						obj_Activity.Call ("HideBanner", String.Empty);
						
					}
				}
			}
			
		} else {
			Debug.Log("DA")	;
			if (!detectSwipe.kupljenaApp && !_buysetup.isbought) {
				if (!Application.isEditor) {
					using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
						using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
							
							obj_Activity.Call ("ShowBanner", String.Empty);
							
						}
					}
				}
				}
			}

		}
	}
