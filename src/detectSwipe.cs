/*
 * Reads input on the weapon menu. Each release that follows a press is read as a swipe or a tap,
 * but only while guicontrol.moreGamesActive is false and a ray hits an object with this object's
 * name. A horizontal swipe steps swipeX.pozicija around the ring 1 to 11, shows that weapon's text
 * from oruzja_opis in "Descr", saves it under "pozOruzja" and plays the swipe clip. A tap plays
 * the choose clip and reads isChecked from the menu_cyl named after the position. If it is set,
 * the purchase object is messaged; otherwise otvoriOruzje enters the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class detectSwipe : MonoBehaviour {

	/// <summary>
	/// A swipe counts as horizontal when its direction is within 30 degrees of the x axis, either
	/// way.
	/// </summary>
	private const float mAngleRange = 30;	// this is the max that a gesture can differ from a straight line
	/// <summary>
	/// Length and speed are in screen pixels and pixels per second, since the points come from
	/// Input.mousePosition and time from Time.time.
	/// </summary>
	private const float mMinSwipeDist = 10;	// this is the absolute minimum length of a qualified swipe.
	private const float mMinVelocity = 60;	// Increasing makes it more difficult for the user to get a drag registered.
	private readonly Vector2 mXAxis = new Vector2(1,0);
	private readonly Vector2 mYAxis = new Vector2(0,1);
	private Vector2 mStartPosition;
	private float mSwipeStartTime;
	private GameObject go_pro ;
	/// <summary>
	/// Set from the tapped menu_cyl's isChecked; it decides between buying and entering.
	/// </summary>
	public static bool pro ;
	public bool buyTest; 
	private int test1; 
	public static bool kupljenaApp ;
	private GameObject textobj; 
	private Animator textA; 
	/// <summary>
	/// Row into oruzja_opis: the same as the position, except position 11, which uses row 0.
	/// </summary>
	private int redniBroj; 
	private string stat;

	void Awake () {

		//provjerava se da li je korisnik isključio glazbu

		if (MusicOnOff.musicOn == false) {
			// Mutes the menu music when MusicOnOff.musicOn is false; this is checked once, in
			// Awake.
			GameObject.Find ("menuMusic").GetComponent<AudioSource> ().mute = true;
		}

	}

	//Matrica koja sadrži sva oružja i njihov opis 
                          public static string[,] oruzja_opis = new string[11, 2]  {
						     { "0 tj 11", "Eff range 375m\n" +
		                                 "Cartridge 40 x 46(low velocity)\n" + 
		                                 "Minimum range 30m"},
		                     { "1", "MAGAZINE SIZE: 9\n" +
		                                  "Action: Single\n" + 
		                                  "CALIBER: .45 ACP" },
		                     { "2", "MAGAZINE SIZE: 30\n" +
		                                  "Action: Gas-operated\n" + 
		                                  "CARTRIDGE: 5.56×45mm" },
		                     { "3", "MAGAZINE SIZE: 15\n" +
		                                  "Action: Double action\n" + 
		                                  "CALIBER: .40SW" },
		                     { "4", "MAGAZINE SIZE: 30\n" +
		                                  "Action:  Gas operated\n" + 
		                                  "CARTRIDGE:  7.62x39 mm" },
                             { "5", "MAGAZINE SIZE: 8\n" +
		                                  "Action: Short recoil\n" + 
		                                  "CALIBER: 9×19mm Parabellum" },
		                     { "6swipeXpozicija", "MAGAZINE SIZE: 100\n" +
		                                  "Rate of fire: 750 rpm\n" + 
		                                  "CALIBER: .50 BMG" },
		                     { "7swipeXpozicija", "MAGAZINE SIZE: 30\n" +
		                                  "ACTION: Full auto\n" + 
		                                  "CARTRIDGE: 5.56 × 45mm" },
		                     { "8swipeXpozicija", "MAGAZINE SIZE: 30\n" +
		                                  "ACTION: Full auto\n" + 
		                                  "CARTRIDGE: 5.56×45mm" },
		                     { "9swipeXpozicija", "MAGAZINE SIZE: 16\n" +
		                                  "Action: Double Action\n" + 
		                                  "CARTRIDGE: 9x19 Luger/Para" },
		                     { "10swipeXpozicija", "MAGAZINE SIZE: 30\n" +
		                                  "ACTION: Full auto\n" + 
		                                  "CALIBER: 7.62x51mm" }
		                      };
		// Use this for initialization
		void Start () { 

		// Only a stored value above zero counts as purchased; a missing key gives false.
		if(PlayerPrefs.HasKey("kupljenaAplikacija")){
			kupljenaApp = PlayerPrefs.GetInt("kupljenaAplikacija") > 0;

		} else {
			
			kupljenaApp = false; 
		}


		// The description appears half a second after Start, through PustiOpisStart.
		StartCoroutine (PustiOpisStart ()); 
		zvuk = GetComponent<AudioSource>(); 

	}

	private AudioSource zvuk;
	public AudioClip choose; 
	public AudioClip swipe; 

	//nakon kratke pauze ispisuje se opis trenutno odabranog oružja
	IEnumerator PustiOpisStart(){

		yield return new WaitForSeconds (0.5f); 

		redniBroj = swipeX.pozicija;

		if (GameObject.Find ("Descr") != null) {
			// Rows run from 0 to 10, so position 11 shows row 0 and redniBroj becomes 0.
			if ( redniBroj<11){
				GameObject.Find("Descr").GetComponent<Text>().text = oruzja_opis[redniBroj,1];
			} else {
				GameObject.Find("Descr").GetComponent<Text>().text = oruzja_opis[0,1];
				redniBroj = 0;
			}
		}

	}

	/// <summary>
	/// Set on press and cleared on release, so a release counts only after a press this script saw.
	/// </summary>
	bool isClicked;
	
	// Update is called once per frame
	void Update () {

		// While that flag is true, no swipe or tap is handled.
		if (guicontrol.moreGamesActive == false) {

			//			For Touch Controls in iOS or Android
			if (Input.GetMouseButtonDown (0)) {

				isClicked = true; 
				mStartPosition = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
				// The start point and time are kept so the release can compute length and speed.
				mSwipeStartTime = Time.time;
			}
			if(Input.GetMouseButtonUp (0)&&  isClicked == true){

				isClicked = false; 

				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition); 
				RaycastHit hit; 

				// Only a release over some collider is handled; any other release is dropped.
				if (Physics.Raycast(ray, out hit)){

					float elapsedTime = Time.time - mSwipeStartTime;

					Vector2 endPosition = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);

					Vector2 swipeVector = endPosition - mStartPosition;
					// Example: 200 pixels in 0.25 s gives 800 pixels per second, well above 60.
					float velocity = swipeVector.magnitude / elapsedTime;
					

					//Provjera nalazi li se objekat u f-ji swipe na priority objektu
					if(hit.collider.gameObject.name == gameObject.name){
						//ako se desilo slucajno pomicanje oc tek velocity necemo ici dalje
						if (velocity > mMinVelocity && swipeVector.magnitude > mMinSwipeDist) {
							swipeVector.Normalize ();
						
							// For a unit vector, the dot product with the x axis is the cosine of
							// its angle, so acos gives 0 to 180 degrees; (100, 30) normalizes to
							// about (0.96, 0.29), giving about 16.7, a right swipe.
							float angleOfSwipe = Vector2.Dot (swipeVector, mXAxis);
							angleOfSwipe = Mathf.Acos (angleOfSwipe) * Mathf.Rad2Deg;
							if (angleOfSwipe < mAngleRange) {

								swipeX.pozicija++;
								// Wraps forward: 11 plus one gives 12, which is set back to 1.
								if (swipeX.pozicija > 11) {
									swipeX.pozicija = 1; 
								}

								//Ispisivanje opisa oružja

								redniBroj = swipeX.pozicija;

								// The same mapping as PustiOpisStart: position 11 shows row 0.
								if (redniBroj < 11) {
									GameObject.Find ("Descr").GetComponent<Text> ().text = oruzja_opis [redniBroj, 1];
								} else {
									GameObject.Find ("Descr").GetComponent<Text> ().text = oruzja_opis [0, 1];
									redniBroj = 0; 
					
								}
																 
								//Sprema se promjena 
								PlayerPrefs.SetInt ("pozOruzja", swipeX.pozicija); 
								zvuk.PlayOneShot (swipe); 
								Debug.Log("pozicija je " + swipeX.pozicija);

							} else {
								// Measures from the negative x axis instead: (-100, 30) gives
								// about 163.3, then 16.7, a left swipe.
								angleOfSwipe = 180 - angleOfSwipe;
								if (angleOfSwipe < mAngleRange) {

									swipeX.pozicija--;
									// Wraps backward: 1 minus one gives 0, which is set to 11.
									if (swipeX.pozicija < 1) {
										swipeX.pozicija = 11; 
									}

									//Ispisivanje opisa oružja
									redniBroj = swipeX.pozicija;

									if (redniBroj < 11) {
										GameObject.Find ("Descr").GetComponent<Text> ().text = oruzja_opis [redniBroj, 1];
									} else {
										GameObject.Find ("Descr").GetComponent<Text> ().text = oruzja_opis [0, 1];
										redniBroj = 0; 
					
									}
									//Sprema se promjena
									PlayerPrefs.SetInt("pozOruzja", swipeX.pozicija); 
									Debug.Log("pozicija je " + swipeX.pozicija);
									zvuk.PlayOneShot (swipe); 

								} else {
									angleOfSwipe = Vector2.Dot (swipeVector, mYAxis);
									angleOfSwipe = Mathf.Acos (angleOfSwipe) * Mathf.Rad2Deg;
									if (angleOfSwipe < mAngleRange) {
										 
									
									} else {
										angleOfSwipe = 180 - angleOfSwipe;
										if (angleOfSwipe < mAngleRange) {
											
											
										} 
											
									}
								}
							}
			
						} else {
							//Zvukovni efekt da korisnik zna da je klikom otvorio neko oružje
							StartCoroutine(WaitASec());
								
							// Reached when the gesture is too slow or too short, so it is taken as
							// a tap; WaitASec, started just above, changes the menu_cyl flags 1.5
							// seconds later.
							zvuk.PlayOneShot(choose); 
							
							// The menu object for this position is found by using its number as
							// its name, such as "3".
							string ime = swipeX.pozicija.ToString();
							//Priljepljujemo se na skriptu menu_cyl i provjeravamo da li je oružje kupljeno
							pro = GameObject.Find(ime).GetComponent<menu_cyl>().isChecked;
							Debug.Log("isChecked = " +pro);


							if (pro == true) {
								// With isChecked set, the purchase object gets a BuyNonConsumable
								// message and the position is saved as the chosen one.
								GameObject.Find("_Univerzalni_IAP").SendMessage("BuyNonConsumable");

								//Sprema se promjena koja odgovara kupovini oružja KOJE JE ISTOVREMENO I OTVORENO
								PlayerPrefs.SetInt("pozOruzja", swipeX.pozicija); 

								//Flurry informacija o izvršenoj kupovini

								Debug.Log("flurry info Pro = " +  swipeX.pozicija);


								// Outside the editor, reports the position through a method on the
								// current Android activity.
								if (!Application.isEditor) {
									using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
										using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
											activity.Call ("callFlurry_single", "Redni Broj Pro:" + swipeX.pozicija);
										}
									}
								}

							} else {

								// Without isChecked, the game is entered directly.
								otvoriOruzje(); 

								Debug.Log("otvoriOruzje");
							}

							// GameObject.Find returns only active objects, so this hides
							// "SndOnOff" only while it is shown.
							if(GameObject.Find("SndOnOff") != null){
								GameObject.Find("SndOnOff").SetActive(false); 
							}

						}

					}

				}

			}

		}

	}

	/// <summary>
	/// Sends Enter to the object named "GO" and saves the chosen position.
	/// </summary>
	void otvoriOruzje(){
		//Ulazi se u igricu
		GameObject.Find("GO").SendMessage("Enter");
		PlayerPrefs.SetInt("pozOruzja", swipeX.pozicija);
	}

	//Mala vremenska pauza da se posalje zvucni efekt  i da je moguca kupovina
	IEnumerator WaitASec (){

		// Clearing menu_cyl.change stops menu_cyl.Update from calling goProImg every frame.
		yield return new WaitForSeconds(1.5f);
		menu_cyl.change = false; 
		menu_cyl.imgChecked = true; 


	}

	/// <summary>
	/// Reports and saves the position as the tap path does; with buyTest set, it also lowers
	/// _gameControl.menuInt by one and removes the rotating menu clone through Inst.
	/// </summary>
	void otvoriLink (){
		

		if (!Application.isEditor) {
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					activity.Call ("callFlurry_single", "Redni Broj Pro:" + swipeX.pozicija);
				}
			}
		}




		PlayerPrefs.SetInt("pozOruzja", swipeX.pozicija);

		Debug.Log("flurry info Pro = " +  swipeX.pozicija);

		if (buyTest == true) {
			_gameControl.menuInt--;
			
			StartCoroutine (Inst ());
			
		}
	}

	IEnumerator Inst ()
	{
		yield return new WaitForSeconds (0.1f);

		// Destroys only the first object named "MeniRotate(Clone)" that Find returns.
		Destroy (GameObject.Find ("MeniRotate(Clone)"));
	}
}
