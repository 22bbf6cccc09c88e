/*
 * Runs a two-shell gun screen. Each frame it pushes the shell counts to the count class and the
 * shell icons, sets audio pitch and time scale from the slow-motion flag, and sends each mouse
 * click, through a physics raycast, to the part whose object name was hit. A shot goes from Okidac
 * either straight to recoil or through the repeating rafalControl loop. recoil spends a shell,
 * plays the effects and starts pukniWait, which hides the used icons. Public static flags such as
 * brojmetkova, kocnicaOn, rep_open and dugmeOn hold the gun's shared state. Start must run before
 * Update, because Start caches the audio sources and animators that Update uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class Control_Shotgun : MonoBehaviour
{
	/// <summary>
	/// Counts shots since the gun was last empty. Update shows puknut1 at 1 and puknut2 at 2, and
	/// sets it back to 0 once brojmetkova reaches 0.
	/// </summary>
	public static int bulletfired = 0;

	private GameObject CauraEff;
	private GameObject MetakEff;
	private Vector3 screenPoint;
	private Vector3 offset;
	private float lockedYPosition;
	private AudioSource TrigerAudio;
	private AudioSource LockAudio;
	private AudioSource BtrigerAudio;
	private AudioSource ClipAudio;
	private AudioSource RepetirStartAudio;
	private AudioSource RepetirStopAudio;
	private AudioSource OutSlide;
	private AudioSource thisShoot;
public AudioClip pucanj;
	public AudioClip otvori;
	public AudioClip zatvori;
	public AudioClip prazan;
	public AudioClip shells;
	private Transform player;
	public bool rafal;
	/// <summary>
	/// Start sets this to true so the next Update calls MirorObj once; MirorObj clears it again.
	/// </summary>
	public static bool mirotrig;
	public static bool shoot;
	public static bool repetir;
	public static bool empty;
	private bool btrigOn;
public static bool firstRecoil;
	public static bool cauraOff;
public static bool stuck;
	/// <summary>
	/// Shells loaded. recoil lowers it by one per shot, and Update sets it back to BulletNum every
	/// frame while _gameControl.ammo is on.
	/// </summary>
	public static int brojmetkova;
public static int GuiNum;
	 
public int BulletNum;
	public GameObject cauraObj;
	public GameObject dugme;
	public GameObject metakCev;
	public GameObject repetirObj;
	public GameObject backTrig;
	public GameObject okidac;
	public GameObject kocnica;
	public GameObject sarzer;
	public GameObject metakload;
	public static bool repetirOn;
	public static bool kocnicaOn;
	public static bool okidacOn;
	public static bool dugmeOn;
	public static bool pun;
	 
public bool okidacSlide;



	/// <summary>
	/// Safety position, which kocnicaMode cycles through 1, 2 and 3.
	/// </summary>
	private int switchKocnica = 1;
	/// <summary>
	/// Delay between repeated shots. In slow motion rafalControl waits rafalFloat/0.25 instead, so
	/// the default 0.1 becomes 0.4 seconds of scaled time. recoil also sets the slide animator
	/// speed to rafalFloat+2, which is 2.1 by default.
	/// </summary>
	public float rafalFloat = 0.1f;
	private bool rep;
	private bool rafalBool;
	private bool rafalBo;
	public static bool rep_open;
	private Animator okidacA;
	private Animator repetirA;
	private Animator backtrigA;
	private Animator metakCevA;
	private Animator shake;
	private Animator kocnicaA;
	private Animator sarzerA;
	private Animator dugmeA;
    private Animator metakloadA;
	private Transform ThisObj;
	private GameObject SmokeEff;
	public GameObject bullet1;
	public GameObject bullet2;
	public GameObject puknut1;
	public GameObject puknut2;
	private GameObject Telo;
	
	private bool nijeKupljena;
	
	void  OnEnable()
	{
		CauraEff = GameObject.Find("Caure");
		MetakEff = GameObject.Find("Meci");
		SmokeEff = GameObject.Find("Smoke");
		
		// Update overwrites this on every frame from _gameControl.slowmo, so the value only lasts
		// until then.
		Time.timeScale = 0.25f;
	
	}
	
	private Camera mainCam;
	
	// Use this for initialization
	void  Start()
	{
		// If the key is missing, nijeKupljena keeps its default of false.
		if (PlayerPrefs.HasKey("kupiti"))
		{
			nijeKupljena = PlayerPrefs.GetInt("kupiti") > 0;
		}
		
		// Spawns the loader shell under Telo. Update recognises a click on it by the prefab name
		// plus "(Clone)".
		GameObject clone = Instantiate(metakload,new Vector3(0f,-2.88f,0f), Quaternion.identity) as GameObject;
	    clone.transform.parent = GameObject.Find("Telo").transform;
	    clone.transform.localScale = new Vector3(1f,1f,1f);
bulletfired = 0;
		metakCev.GetComponent<SpriteRenderer>().enabled = false;
		cauraObj.GetComponent<SpriteRenderer>().enabled = false;
		mirotrig = true;
		ThisObj = transform;
		TrigerAudio = GameObject.Find("TrigerAudio").GetComponent<AudioSource>();
		LockAudio = GameObject.Find("LockAudio").GetComponent<AudioSource>();
		BtrigerAudio = GameObject.Find("BtrigerAudio").GetComponent<AudioSource>();
		ClipAudio = GameObject.Find("ClipAudio").GetComponent<AudioSource>();
		RepetirStartAudio = GameObject.Find("RepetirStartAudio").GetComponent<AudioSource>();
		RepetirStopAudio = GameObject.Find("RepetirStopAudio").GetComponent<AudioSource>();
		OutSlide = GameObject.Find("OutSlide").GetComponent<AudioSource>();
		thisShoot = GetComponent<AudioSource>();
		// Starting state is empty, safety on, trigger released, button up and gun closed.
		brojmetkova = 0;
		repetirOn = false;
		kocnicaOn = true;
		okidacOn = false;
		dugmeOn = true;
		rep_open = false;
		sarzerA = sarzer.GetComponent<Animator>();
		repetirA = repetirObj.GetComponent<Animator>();
		okidacA = okidac.GetComponent<Animator>();
		backtrigA = backTrig.GetComponent<Animator>();
		shake = GetComponent<Animator>();
		kocnicaA = kocnica.GetComponent<Animator>();
		dugmeA = dugme.GetComponent<Animator>();
       metakloadA = metakload.GetComponent<Animator>();
	}
	
	public void metakcevEnable()
	{
		metakCev.GetComponent<SpriteRenderer>().enabled = true;
	}
	
	public void metakcevDis()
	{
		metakCev.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void  Update()
	{
		// Written every frame, so the count class always holds the current values.
		count.brojMetkova = brojmetkova;
		count.brojMaxMetkova = BulletNum;

        // Shell icons are only switched on here; pukniWait hides them after each shot. pun is true
        // only when two shells are loaded.
        if(brojmetkova == 1)
        {
        bullet1.SetActive(true);
        pun = false;
        }

        if(brojmetkova == 2)
        {
        bullet2.SetActive(true);
        pun = true;
        }

        if(bulletfired == 1)
        {
        puknut1.SetActive(true);
        }

        if(bulletfired == 2)
        {
        puknut2.SetActive(true);
        metakcevDis();
        }

        // The spent icons are set before an empty gun resets bulletfired.
        if(brojmetkova == 0)
        {
        metakcevDis();
        pun = false;
        bulletfired = 0;
        }
		
        
	// A new SearchBullet coroutine starts every frame, and each one makes its own check 0.3
	// seconds later.
	StartCoroutine(SearchBullet());
		
		// Slow motion halves every cached sound's pitch and sets time scale to 0.25. Normal mode
		// sets both back to 1.
		if (_gameControl.slowmo)
		{
			TrigerAudio.pitch = 0.5f;
			LockAudio.pitch = 0.5f;
			BtrigerAudio.pitch = 0.5f;
			ClipAudio.pitch = 0.5f;
			RepetirStartAudio.pitch = 0.5f;
			RepetirStopAudio.pitch = 0.5f;
			thisShoot.pitch = 0.5f;
            Time.timeScale = 0.25f;
		}
		else
		{
			TrigerAudio.pitch = 1;
			LockAudio.pitch = 1;
			BtrigerAudio.pitch = 1;
			ClipAudio.pitch = 1;
			RepetirStartAudio.pitch = 1;
			RepetirStopAudio.pitch = 1;
			thisShoot.pitch = 1;
			Time.timeScale = 1;
		}
		
		if (mirotrig) MirorObj();
		
		if (_gameControl.ammo)
		{
			brojmetkova = BulletNum;
		}
		
		GuiNum = BulletNum;
		
		// Clicks are ignored while settings are open. The mouse-up branch below still runs.
		if (!guicontrol.settingsBool)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// The gun parts need 3D colliders and unique names, because hits are matched by
				// the object's name.
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hitInfo;
				if (Physics.Raycast(ray, out hitInfo))
				{
					if (hitInfo.collider.gameObject.name == backTrig.name)
					{
						BtrigerAudio.Play();
						btrigOn = !btrigOn;
						if (!btrigOn)
						{
							  backtrigA.Play("backtrigerStop");
						}
						else
						{
							 backtrigA.Play("backtriger");
						}
					}
					if (hitInfo.collider.gameObject.name == okidac.name)
					{
						Okidac();
					}
					if(hitInfo.collider.gameObject.name == dugme.name)
					{
						StartCoroutine("dugmeS");
					}
					if (hitInfo.collider.gameObject.name == repetirObj.name)
					{
						StartCoroutine("repetirOtvZat");
					}
					if (hitInfo.collider.gameObject.name == metakload.name + "(Clone)")
					{
	                    Debug.Log("5");
						StartCoroutine("metakloading");
					}
				}
			}
		}
		// Releasing the button clears rafalBool, so rafalControl stops at its next loop check.
		if (Input.GetMouseButtonUp(0))
		{
			okidacA.Play("okidacstop");
			rafalBool = false;
			if (rep == true)
			{
				recoil();
				RepetirStopAudio.Play();
				shakeRotate.rotateFloat = 0.4f;
				shakeRotate.rotate = 0;
			}
		}
	}

	/// <summary>
	/// After 0.3 seconds, spawns a fresh loader shell under "GameObject" if no "Metak 17(Clone)"
	/// exists and at most one shell is loaded.
	/// </summary>
	private IEnumerator SearchBullet()
	{
	    yield return new WaitForSeconds(0.3f);
	    GameObject metak=GameObject.Find("Metak 17(Clone)");
	    if(metak==null && brojmetkova <= 1)
	    {
	    	
    GameObject go = Instantiate(metakload,new Vector3(0f,-2.88f,0f), Quaternion.identity) as GameObject;
        go.transform.parent = GameObject.Find("GameObject").transform;
        go.transform.localScale = new Vector3(1f,1f,1f);
	    }
	}

	/// <summary>
	/// Plays the load animation on the spawned shell and turns the safety off. If no clone is
	/// found, GetComponent on null throws NullReferenceException.
	/// </summary>
	private void metakloading()
	{	
		GameObject go1 = GameObject.Find("Metak 17(Clone)");
		Animator metakloadA = go1.GetComponent<Animator>();
		metakloadA.Play("metakIn");
		kocnicaOn = false;
	}

	public void repetirDown()
	{
	}
	
	public void repetirReflection()
	{
	}
	
	/// <summary>
	/// Entry point for a trigger pull. A shot needs the safety off, at least one shell and a closed
	/// gun; anything else plays the empty click. rafalBo, set in kocnicaMode position 3, forces
	/// repeat fire even when _gameControl.rafal is off.
	/// </summary>
	public void Okidac()
	{
		shake.speed = 1;
		// Ends any repeat loop still running before a new pull starts.
		StopCoroutine("rafalControl");
		okidacOn = true;
		if (!kocnicaOn)
		{
			btrigOn = false;
			btriger();
		}
		// A stuck gun plays the trigger animation at a tenth of its speed.
		if (stuck)
		{
			okidacA.speed = 0.1f;
		}
		else
		{
			okidacA.speed = 1;
		}
		if (okidacSlide)
		{
			okidacA.Play("okidacSlide");
		}
		else
		{
			okidacA.Play("okidac");
		}
		if ((!kocnicaOn)&&(brojmetkova > 0)&&(rep_open == false))
		{
			if (rafalBo == false)
			{
				if (_gameControl.rafal)
				{
					rafalBool = true;
					StartCoroutine("rafalControl");
				}
				else
				{
					recoil();
				}
			}
			else
			{
				rafalBool = true;
				StartCoroutine("rafalControl");
			}
		}
		else
		{
			thisShoot.PlayOneShot(prazan);
		}
	}
	
	private void ShellsAnim()
	{
		CauraEff.GetComponent<ParticleSystem>().Emit(1);
	}
	
	private void BulletsAnim()
	{
		MetakEff.GetComponent<ParticleSystem>().Emit(1);
	}
	
	private void SmokeAnim()
	{
		SmokeEff.GetComponent<ParticleSystem>().Emit(20);
	}
	
	/// <summary>
	/// Flips repetirOn on every call. A shot fires only when shells remain and okidacOn is set, and
	/// firing clears okidacOn, so a second call without re-arming only clicks. For example,
	/// brojmetkova goes from 2 to 1 and bulletfired from 0 to 1, so Update shows puknut1.
	/// </summary>
	private void recoil()
	{
		repetirA.speed = rafalFloat+2;
		repetirOn = !repetirOn;
		if (brojmetkova > 0)
		{
			if (okidacOn)
			{
				okidacOn = false;
				transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
				transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().enableEmission = true;
Options();
				thisShoot.PlayOneShot(pucanj);
				_gplay.ukupnometkova++;
	    Animation teloA=GameObject.Find("Telo").GetComponent<Animation>();
        // Setting normalizedTime to 0 restarts the shake from the beginning even if it is already
        // playing.
        teloA["shake"].normalizedTime = 0;
        teloA["shake"].speed = 1F;
        teloA.Play("shake");
				brojmetkova -= 1;
bulletfired += 1;
		StartCoroutine("pukniWait");
		StartCoroutine("shakeWait");
			}
			else
			{
				thisShoot.PlayOneShot(prazan);
			}
		}
		else if (brojmetkova == 0)
		{
			thisShoot.PlayOneShot(prazan);
		}
	}

	/// <summary>
	/// Clears stuck and hides the shell sprite, then fires again after 0.1 seconds.
	/// </summary>
	private IEnumerator stuckWait()
	{
		repetirA.speed = 0.5f;
		OutSlide.Play();
		stuck = false;			
		cauraObj.GetComponent<SpriteRenderer>().enabled = false;
		yield return new WaitForSeconds(0.1f);
		recoil();
	}
	
	
	/// <summary>
	/// After 0.3 seconds it shows smoke and hides icons to match the count: with 1 shell left only
	/// bullet2 is hidden, with 0 both are. After rafalFloat/1.5 more (about 0.067 seconds) it calls
	/// recoil, which only fires if okidacOn has been set again, for example by rafalControl.
	/// </summary>
	private IEnumerator pukniWait()
	{
		yield return new WaitForSeconds(0.3f);
		SmokeAnim();
		StopCoroutine("shakeWait");
		backtrigA.Play("backtrigerStop");
		thisShoot.Play();
		if(brojmetkova == 1)
        {
        bullet2.SetActive(false);
        }
        if(brojmetkova == 0)
        {
        bullet1.SetActive(false);
        bullet2.SetActive(false);
        }
		yield return new WaitForSeconds(rafalFloat/1.5f);
		if (brojmetkova != 0)
		{
			recoil();
		}
		// The shell-drop sound plays 1.3 seconds after that.
		yield return new WaitForSeconds(1.3f);
		thisShoot.PlayOneShot(shells);
		RepetirStopAudio.Play();
		yield return new WaitForSeconds(0.0005f);
	}
	
	private IEnumerator shakeWait()
	{
		yield return new WaitForSeconds(0.065f);
	}

	/// <summary>
	/// Plays the back-trigger animation that matches btrigOn. Okidac clears btrigOn first, so from
	/// there it always plays the stop animation.
	/// </summary>
	private void btriger()
	{
		if (btrigOn == false)
		{
			backtrigA.Play("backtrigerStop");
		}
		else
		{
			BtrigerAudio.Play();
			backtrigA.Play("backtriger");
		}
	}

	/// <summary>
	/// Works only after the button has been pressed (dugmeOn false) and while destroythis.animRun
	/// is false. Opening leaves dugmeOn alone; closing raises the button again and hides the
	/// chambered shell.
	/// </summary>
	public void repetirOtvZat()
	{
		if (dugmeOn == false && destroythis.animRun == false)
		{
			if (rep_open == false)
			{
				repetirA.Play("start");
				rep_open = true;
				thisShoot.PlayOneShot(otvori);
			}
			else if (rep_open == true)
			{
				repetirA.Play("repetir");
				rep_open = false;
				dugmeA.Play("otvarac2");
				dugmeOn = true;
				thisShoot.PlayOneShot(zatvori);
				metakCev.GetComponent<SpriteRenderer>().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Toggles the gun open or closed from the button. When opening with shells loaded, the
	/// chambered shell appears after 0.07 seconds. A gray tint marks the button as pressed and
	/// white as released. If destroythis.animRun is set, only the trigger sound plays.
	/// </summary>
	private IEnumerator dugmeS()
	{
	if (destroythis.animRun == false)
		{
			if (rep_open == false)
			{
				repetirA.Play("start");
				rep_open = true;
				dugmeA.Play("otvarac1");
				dugmeOn = false;
				if (brojmetkova > 0)
				{
					yield return new WaitForSeconds (0.07f);
					metakCev.GetComponent<SpriteRenderer>().enabled = true;
				}
			}
			else if (rep_open == true)
			{
				repetirA.Play("repetir");
				rep_open = false;
				dugmeA.Play("otvarac2");
				dugmeOn = true;
				metakCev.GetComponent<SpriteRenderer>().enabled = false;
			}
			if (!dugmeOn)
			{
				cauraObj.GetComponent<SpriteRenderer>().enabled = false;
				thisShoot.PlayOneShot(otvori);
				dugme.GetComponent<SpriteRenderer>().color = Color.gray;
			}
			if(dugmeOn)
			{
				cauraObj.GetComponent<SpriteRenderer>().enabled = false;
				thisShoot.PlayOneShot(zatvori);
				dugme.GetComponent<SpriteRenderer>().color = Color.white;
				yield return new WaitForSeconds (0.28f);
				
			}
		}
		else
		{
			TrigerAudio.Play();
		}
	}
	/// <summary>
	/// Keeps firing while the button is held, shells remain and firstRecoil is false. okidacOn is
	/// set before every recoil because each shot clears it. If slowmo changes in the middle of a
	/// pass, both blocks can run in that pass.
	/// </summary>
	private IEnumerator rafalControl()
	{
		while ((rafalBool == true)&&(brojmetkova > 0)&&(!firstRecoil))
		{
			if (_gameControl.slowmo == false)
			{
				if (brojmetkova != 0)
				{
					okidacOn = true;
					recoil();
					yield return new WaitForSeconds (rafalFloat);
				}
			}
			if (_gameControl.slowmo == true)
			{
				if (brojmetkova != 0)
				{
					okidacOn = true;
					recoil();
					yield return new WaitForSeconds (rafalFloat/0.25f);
				}
			}
		}
	}
	
	/// <summary>
	/// Outside the editor, calls the Java methods "Flash" and "Vibrate" on the current Android
	/// activity through Unity's JNI bridge. The using blocks dispose of the Java references.
	/// </summary>
	public void Options()
	{
	if (_gameControl.flash)
	{
		Debug.Log("Blic");
		
		if (!Application.isEditor)
		{
			using (var androidClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			using (var unityActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
			unityActivity.Call("Flash", string.Empty);
			}
		}
		}
    if (_gameControl.vibrate)
    {
			if (!Application.isEditor){
			using (var androidClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			using (var unityActivity = androidClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
			unityActivity.Call("Vibrate", string.Empty);
			}
			}
	}
	}
	
	/// <summary>
	/// Moves 1 to 2 to 3 and back to 1. Position 1 is safety on, 2 is single shot, and 3 is repeat
	/// fire when rafal is true. Without rafal, position 3 acts like 1 and resets the counter to 1,
	/// so the next press goes to 2.
	/// </summary>
	private void kocnicaMode()
	{
		LockAudio.Play();
		if (switchKocnica != 3)
		{
			switchKocnica++;
		}
		else
		{
			switchKocnica = 1;
		}            
		switch (switchKocnica)
		{
			
		case 3:
			if (rafal)
			{
				kocnicaA.Play("kocnicaRep");
				rafalBool = true;
				rafalBo = true;
				kocnicaOn = false;
			}
			else
			{
				rafalBool = false;
				rafalBo = false;
				kocnicaA.Play("kocnica");
				kocnicaOn = true;
				switchKocnica = 1;
			}
			break;
		case 2:
			kocnicaA.Play("kocnicaOff");
			kocnicaOn = false;
			rafalBo = false;
			break;
		case 1:
			rafalBool = false;
			rafalBo = false;
			kocnicaA.Play("kocnica");
			kocnicaOn = true;
			break;
		}
	}
	
	
	
	/// <summary>
	/// Removes one shell 0.1 seconds after it starts.
	/// </summary>
	private IEnumerator metakWait()
	{
		
	   yield return new WaitForSeconds (0.1f);
		brojmetkova -= 1;
	   yield return new WaitForSeconds (0.02f);
	}
	
	/// <summary>
	/// A negative x scale flips the gun horizontally for the mirror option.
	/// </summary>
	void MirorObj()
	{
		mirotrig = false;
		if (_gameControl.mirror)
		{
			ThisObj.transform.localScale = new Vector3(-1f,1f,1f);
		}
		else
		{
			ThisObj.transform.localScale = new Vector3(1f,1f,1f);
		}
	}
	
	private void recoilBut()
	{
		StartCoroutine("recoilWait");
	}
	

	/// <summary>
	/// If the slide is not yet cycled, it arms the trigger, fires, and waits 0.1 seconds. The last
	/// recoil then flips repetirOn again.
	/// </summary>
	private IEnumerator recoilWait()
	{
		if (!repetirOn)
		{
			cauraObj.GetComponent<SpriteRenderer>().enabled = false;
			RepetirStartAudio.Play();
			okidacOn = true;
			recoil();
			yield return new WaitForSeconds(0.1f);
		}
		recoil();
		RepetirStopAudio.Play();
	}
	
	
	private void OkidacGui()
	{
		Okidac();
	}
	
	/// <summary>
	/// Does the same as the mouse-up branch in Update, but also resets rep.
	/// </summary>
	private void okidacStopGui()
	{
		okidacA.Play("okidacstop");
		rafalBool = false;
		if (rep == true)
		{
			recoil();
			rep = false;
			RepetirStopAudio.Play();
		}
		else
		{
			rep = false;
		}
	}
}
