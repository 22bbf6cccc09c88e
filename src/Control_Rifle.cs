/*
 * Simulates handling a firearm on screen. Mouse clicks are raycast onto named parts: back trigger,
 * trigger, magazine button and plate. Those clicks drive animations, sounds and particle effects,
 * while static flags hold the weapon state that other scripts read each frame. Okidac decides
 * whether a pull fires; it either calls recoil once or starts rafalControl, which keeps calling
 * recoil every rafalFloat seconds. Each recoil call flips repetirOn, so one shot takes two calls:
 * the call that sets it true fires, and pukniWait makes the second, closing call. dugmeS
 * alternately drops and inserts the magazine, and Update applies slow motion and publishes the
 * round counts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Control_Rifle : MonoBehaviour {
    /// <summary>
    /// Found by name in OnEnable; recoil restarts its "shake" clip on every shot.
    /// </summary>
    private GameObject telo;
    private Animation teloA;
    /// <summary>
    /// Counts shots fired; dugmeS compares it with BulletNum * 3 and resets it to zero after
    /// sending "PozoviReklamu".
    /// </summary>
    private int bulletfired;
    public static bool shoot = false;


    /// <summary>
    /// Rounds added per magazine insertion in dugmeS, and the maximum published to
    /// count.brojMaxMetkova and GuiNum.
    /// </summary>
    public int BulletNum;
    public AudioClip pucanj;
    public AudioClip repBack;
    public AudioClip repFwd;
    public AudioClip hammer;
    public AudioClip clipIn;
    public AudioClip clipOut;
    public AudioClip prazan;
    public AudioClip shells;
    public AudioClip bullets;

    Vector3 screenPoint;
    Vector3 offset;
    float lockedYPosition;

    //zvukovi
    AudioSource LockAudio;
    AudioSource BtrigerAudio;
    AudioSource RepetirStopAudio;
    AudioSource Panel_up;
    AudioSource thisShoot;
    AudioSource thisShoot2;
    AudioSource KundakA;

    Transform player;

    /// <summary>
    /// When true, kocnicaMode offers an automatic position; when false, each shot in recoil also
    /// sets shake.speed back to 1.
    /// </summary>
    public bool rafal;
    /// <summary>
    /// When the last round has been fired, pukniWait still cycles the bolt once more for this
    /// weapon type.
    /// </summary>
    public bool puska;
    /// <summary>
    /// When true, kocnicaMode swaps the "Plocica_dole" and "Plocica_gore" sprites to match the
    /// selected mode.
    /// </summary>
    public bool m16;
    /// <summary>
    /// Start turns the safety off and sets rafalBo for this weapon, so it begins in automatic mode.
    /// </summary>
    public bool fmg9;

    /// <summary>
    /// The fields from here to GuiNum are static, so all instances and other scripts share one
    /// copy; Start resets most of them.
    /// </summary>
    public static bool repetir;
    public static bool empty;
    bool btrigOn;
    /// <summary>
    /// True while no round is chambered; Okidac then plays the empty click instead of firing.
    /// </summary>
    public static bool firstRecoil;
    public static bool cauraOff;
    /// <summary>
    /// While true, recoil detours into stuckWait, which clears the flag and retries after 0.1 s.
    /// </summary>
    public static bool stuck;
    /// <summary>
    /// Rounds currently loaded; each shot lowers it by one unless _gameControl.ammo is set.
    /// </summary>
    public static int brojmetkova;
    public static int GuiNum;

    public GameObject cauraObj;
    public GameObject dugme;
    public GameObject metakCev;
    public GameObject repetirObj;
    public GameObject backTrig;
    public GameObject okidac;
    public GameObject kocnica;
    public GameObject kundak;
    public GameObject sarzer;
    public GameObject repetirPlocica;

    /// <summary>
    /// Toggled by every recoil call; a shot fires only on the call that turns it true.
    /// </summary>
    public static bool repetirOn;
    public static bool okidacOn;
    public static bool dugmeOn;
    public bool okidacSlide;
    /// <summary>
    /// Set by repetirReflection so that the next mouse-up (or okidacStopGui) completes the bolt
    /// stroke with recoil and plays repFwd.
    /// </summary>
    bool rep;
    /// <summary>
    /// Keeps the rafalControl loop alive; cleared on mouse-up, and the loop checks it before each
    /// further shot.
    /// </summary>
    public bool rafalBool;
    /// <summary>
    /// Automatic mode; when true, Okidac starts the burst loop even if _gameControl.rafal is off.
    /// </summary>
    public static bool rafalBo;
    /// <summary>
    /// Safety; Okidac can fire only while this is false.
    /// </summary>
    public static bool kocnicaOn;

    bool rafalAS;
    bool plocica;

    Animator okidacA;
    Animator repetirA;
    Animator backtrigA;
    Animator metakCevA;
    Animator shake;
    Animator kocnicaA;
    Animator sarzerA;
    Animator repetirPlocicaA;

    Transform ThisObj;
    GameObject CauraEff;
    GameObject MetakEff;
    GameObject SmokeEff;
    GameObject SmokeEndEff;


    /// <summary>
    /// Alternates the shot sound between thisShoot.PlayOneShot and thisShoot2.Play, so back-to-back
    /// shots use two sources.
    /// </summary>
    bool one;

    //rafal lock mmode
    int switchKocnica = 1;
    public int lock_state_num;

    //rafal speed
    public float rafalFloat = 0.125f;

    /// <summary>
    /// GameObject.Find only returns active objects, and a missing "Telo" makes the next line throw.
    /// The other lookups may come back null, though Start checks only kundak. Any kundak set in the
    /// Inspector is replaced here.
    /// </summary>
    void OnEnable()
    {
        CauraEff = GameObject.Find("Caure");
        MetakEff = GameObject.Find("Meci");
        kundak = GameObject.Find("Kundak");
        SmokeEff = GameObject.Find("SniperSmoke");
        SmokeEndEff = GameObject.Find("Smoke");
        telo = GameObject.Find("Telo");
        teloA = telo.GetComponent<Animation>();
    }

    /// <summary>
    /// Shows the sprite of the round in the chamber; metakWait calls this and metakOff around an
    /// ejection.
    /// </summary>
    public void metakOn () {
        metakCev.GetComponent<SpriteRenderer>().enabled = true;
    }
    public void metakOff() {
        metakCev.GetComponent<SpriteRenderer>().enabled = false;
    }
    /// <summary>
    /// Unity runs OnEnable before Start, so kundak is already looked up when it is tested below.
    /// The weapon starts with no rounds and the bolt closed. dugmeOn starts true, so the first
    /// dugmeS call toggles it to false and inserts a magazine.
    /// </summary>
    void Start () {

        firstRecoil = true;
        one = false;
        bulletfired = 0;
        metakCev.GetComponent<SpriteRenderer>().enabled = false;
        cauraObj.GetComponent<SpriteRenderer>().enabled = false;
        dugme.GetComponent<SpriteRenderer>().color = Color.white;
        //zvuk

        LockAudio = GameObject.Find("LockAudio").GetComponent<AudioSource>();
        BtrigerAudio = GameObject.Find("BtrigerAudio").GetComponent<AudioSource>();
        RepetirStopAudio = GameObject.Find("RepetirStopAudio").GetComponent<AudioSource>();
        if (kundak != null)
        {
            KundakA = GameObject.Find("Kundak").GetComponent<AudioSource>();
        }
        // Local variable that hides the static field of the same name; it falls back to "repetirP"
        // and supplies repetirA below.
        GameObject repetir = GameObject.Find("repetir");
        if (repetir == null)
        {
            repetir = GameObject.Find("repetirP");
        }


        thisShoot = GetComponent<AudioSource>();
        thisShoot2 = GameObject.Find("triger").GetComponent<AudioSource>();

        brojmetkova = 0;

        repetirOn = false;
        // Safety starts on for every weapon except fmg9, which starts unlocked and automatic.
        if (fmg9 == false)
        {
            kocnicaOn = true;
        }
        //FMG-9
        if (fmg9 == true)
        {
            kocnicaOn = false;
            rafalBo = true;
        }

        okidacOn = false;
        dugmeOn = true;
        plocica = false;
        firstRecoil = true;
        sarzerA = sarzer.GetComponent<Animator>();
        repetirA = repetir.GetComponent<Animator>();
        okidacA = okidac.GetComponent<Animator>();
        backtrigA = backTrig.GetComponent<Animator>();
        shake = GetComponent<Animator>();
        kocnicaA = kocnica.GetComponent<Animator>();
        repetirPlocicaA = repetirPlocica.GetComponent<Animator>();
    }


    void Update()
    {
        //grafika
        count.brojMetkova = brojmetkova;
        count.brojMaxMetkova = BulletNum;

        //zvuk
        if (_gameControl.slowmo)
        {
            if (kundak != null)
            {
                KundakA.pitch = 0.5f;
            }
            LockAudio.pitch = 0.5f;
            BtrigerAudio.pitch = 0.5f;
            RepetirStopAudio.pitch = 0.5f;
            thisShoot.pitch = 0.5f;
            thisShoot2.pitch = 0.5f;
            Time.timeScale = 0.25f;
        }
        else
        {
            Time.timeScale = 1f;
            LockAudio.pitch = 1f;
            BtrigerAudio.pitch = 1f;
            RepetirStopAudio.pitch = 1f;
            thisShoot.pitch = 1f;
            thisShoot2.pitch = 1f;
            if (kundak != null)
            {
                KundakA.pitch = 1f;
            }
        }

        GuiNum = BulletNum;
        if (brojmetkova == 0)
        {
            metakCev.GetComponent<SpriteRenderer>().enabled = false;    
        }

        //input za pomeravanje
        if (!guicontrol.settingsBool && Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.name == backTrig.name)
                {
                    thisShoot.PlayOneShot(hammer);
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
                if (hit.collider.gameObject.name == okidac.name)
                {
                    Okidac();
                }
                if (hit.collider.gameObject.name == dugme.name)
                {
                    // The button turns gray on press, and the mouse-up block below turns it white
                    // again.
                    StartCoroutine("dugmeS");
                    dugme.GetComponent<SpriteRenderer>().color = Color.gray;
                }
                if (hit.collider.gameObject.name == repetirPlocica.name)
                {
                    repPlocica();
                }


            }

        }
        // Releasing the mouse resets the trigger and ends any burst. If a bolt pull is pending
        // (rep), recoil closes the bolt and the rotation shake eases back.
        if (Input.GetMouseButtonUp(0))
        {
            dugme.GetComponent<SpriteRenderer>().color = Color.white;
            okidacA.Play("okidacstop");
            rafalBool = false;
            if (rep)
            {
                recoil();
                rep = false;
                thisShoot.PlayOneShot(repFwd);
                shakeRotate.rotateFloat = 0.15f;
                shakeRotate.rotate = 0;
                metakCev.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                rep = false;
            }

        }

    }
    /// <summary>
    /// Toggles the plate between its up and down animations on each call.
    /// </summary>
    public void repPlocica()
    {
        if (!plocica)
        {
            repetirPlocicaA.Play("plocica_gore");
            plocica = true;
        }
        else if (plocica)
        {
            repetirPlocicaA.Play("plocica_dole");
            plocica = false;
        }

    }
    /// <summary>
    /// Shows the chambered round only when the chamber is loaded, not jammed, and rounds remain.
    /// </summary>
    public void repetirDown()
    {
        if (!firstRecoil && !stuck && brojmetkova>0)
        {
            metakCev.GetComponent<SpriteRenderer>().enabled = true;
        }
    }
    /// <summary>
    /// Pulls the bolt back. If a round was chambered, metakWait ejects it and lowers the count.
    /// repetirOn and firstRecoil are then forced so the bolt counts as open and the chamber ready.
    /// rep leaves the forward stroke to mouse-up, and btriger cocks the hammer.
    /// </summary>
    public void repetirReflection()
    {
        if (!firstRecoil && !stuck && brojmetkova>0)
        {
            StartCoroutine("metakWait");
            metakCev.GetComponent<SpriteRenderer>().enabled = false;
            thisShoot.PlayOneShot(repBack);

        }
        thisShoot.PlayOneShot(repBack);
        repetirOn = true;
        firstRecoil = false;
        okidacOn = false;
        rep = true;
        shakeRotate.rotateFloat = 0.3f;
        shakeRotate.rotate = 0;

        btrigOn = true;
        btriger();
    }
    /// <summary>
    /// Stops any running burst first, so repeated presses never run two loops. A shot needs a
    /// closed bolt (repetirOn false), safety off, rounds left, no jam and a chambered round; any
    /// other pull plays prazan.
    /// </summary>
    public void Okidac()
    {
        shake.speed = 1;
        StopCoroutine("rafalControl");
        okidacOn = true;

        // With the safety off the hammer falls on every pull, even one that ends in an empty
        // click.
        if (!kocnicaOn)
        {
            btrigOn = false;
            btriger();
        }
        if (stuck)
        {
            // A jammed weapon plays the trigger animation at a tenth of normal speed.
            okidacA.speed = 0.1f;
        }
        else
        {
            okidacA.speed = 1f;
        }
        if (okidacSlide)
        {
            okidacA.Play("okidacSlide");
        }
        else
        {
            okidacA.Play("okidac");
        }
        if (!repetirOn && !kocnicaOn && brojmetkova > 0&&!stuck)
        {
            if (!stuck)
            {
                if (!firstRecoil)
                {
                    // Semi mode fires one shot unless _gameControl.rafal turns it into a burst;
                    // automatic mode always bursts.
                    if (!rafalBo)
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
        }
        else
        {
            thisShoot.PlayOneShot(prazan);
        }
    }
    void ShellsAnim()
    {
        CauraEff.GetComponent<ParticleSystem>().Emit(1);
    }
    void BulletsAnim()
    {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }
    void SmokeAnim()
    {
        SmokeEff.GetComponent<ParticleSystem>().Emit(10);
    }
    void SmokeEndAnim()
    {
        SmokeEndEff.GetComponent<ParticleSystem>().Emit(20);
    }
    /// <summary>
    /// First call, with repetirOn false: it flips to true, "start" plays, then "repetir" 0.075 s
    /// later. With rounds, trigger and chambered round it fires, and pukniWait calls recoil again.
    /// That second call flips repetirOn back to false and replays "repetir".
    /// </summary>
    void recoil()
    {
        if (!stuck)
        {


            repetirA.speed = rafalFloat+2;
            repetirOn = !repetirOn;

            if (repetirOn == false)
            {
                repetirA.Play("repetir");
                if (okidacOn)
                {

                    backtrigA.Play("backtriger");
                }
                else
                {
                    // Cycling the bolt without the trigger leaves a round counted as chambered.
                    firstRecoil = false;
                }


            }
            else
            {
                repetirA.Play("start");
                StartCoroutine("sacekajAnim");
                cauraObj.GetComponent<SpriteRenderer>().enabled = true;
                if (brojmetkova > 0)
                {
                    if (okidacOn && !firstRecoil)
                    {
                        if (okidacOn)
                        {

                            // The last round also schedules the end smoke, 1.2 s later.
                            if (brojmetkova == 1)
                            {
                                StartCoroutine("sacekajSmoke");
                            }

                            teloA["shake"].normalizedTime = 0;
                            teloA["shake"].speed = 2.5f;
                            teloA.Play("shake");

                            // With _gameControl.ammo set, the loaded count stays the same, but the
                            // total in _gplay.ukupnometkova still rises.
                            if (!_gameControl.ammo)
                            {
                                brojmetkova--;
                            }
                            _gplay.ukupnometkova = _gplay.ukupnometkova + 1;

                            if (!one)
                            {
                                thisShoot.PlayOneShot(pucanj);
                                one = true;
                            }
                            else
                            {
                                thisShoot2.Play();

                                one = false;
                            }


                            // The muzzle effect is looked up under the parent on each shot, so the
                            // parent must have a child named "eff_pucaj".
                            transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().enableEmission = true;
                            transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
                            SmokeAnim();


                            StartCoroutine("pukniWait");
                            StartCoroutine("ShellsSnd");

                            bulletfired++;
                            if (!rafal)
                            {
                                shake.speed = 1;
                            }
                        }

                    }
                    else if (!firstRecoil)
                    {
                       StartCoroutine("metakWait");
                    }
                }
            }

        }
        else
        {
            StartCoroutine("stuckWait");
        }
    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so in slow motion the 0.85 s delay lasts 3.4 real
    /// seconds.
    /// </summary>
    IEnumerator ShellsSnd()
    {
        yield return new WaitForSeconds(0.85f);
        thisShoot.PlayOneShot(shells);

    }
    IEnumerator sacekajAnim()
    {
        yield return new WaitForSeconds(0.075f);
        repetirA.Play("repetir");
    }
    IEnumerator sacekajSmoke()
    {
        yield return new WaitForSeconds(1.2f);
        SmokeEndAnim();
    }
    /// <summary>
    /// Clears stuck before waiting, so the recoil retried afterwards takes the normal path, now at
    /// half bolt speed.
    /// </summary>
    IEnumerator stuckWait()
    {

       

        repetirA.speed = 0.5f;
        stuck = false;
        cauraObj.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.1f);
        recoil();

    }
    /// <summary>
    /// Runs right after a shot. If rounds remain, recoil closes the bolt, or a jam plays
    /// "stuckRep". On an empty magazine, puska still cycles the bolt. The chamber is then marked
    /// empty and the trigger released, ending any burst loop.
    /// </summary>
    IEnumerator pukniWait()
    {
        StopCoroutine("shakeWait");
        backtrigA.Play("backtrigerStop");
        // Any positive wait resumes on a later frame, so the return stroke comes at least one
        // frame after the firing stroke.
        yield return new WaitForSeconds(0.0000001f);
        if (brojmetkova != 0)
        {
            if (!stuck)
            {
                recoil();
            }
            else
            {
                cauraObj.GetComponent<SpriteRenderer>().enabled = false;
                repetirA.speed = 0.5f;
                repetirA.Play("stuckRep");

            }
        }
        else
        {
            if (puska)
            {


                recoil();
            }

            firstRecoil = true;
            okidacOn = false;
        }


        // After a short pause the casing particle is emitted, the sprites are hidden, and flash
        // and vibration run through Options.
        yield return new WaitForSeconds(0.01f);
        ShellsAnim();
        cauraObj.GetComponent<SpriteRenderer>().enabled = false;
        metakCev.GetComponent<SpriteRenderer>().enabled = false;
        Options();
    }
    /// <summary>
    /// Shows the casing sprite and then waits; pukniWait stops it by name.
    /// </summary>
    IEnumerator shakeWait()
    {
        cauraObj.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(1.1f);
    }
    /// <summary>
    /// Plays the back-trigger clip that matches btrigOn, and only the cocked state plays the hammer
    /// sound.
    /// </summary>
    void btriger()
    {
        if (!btrigOn)
        {
            backtrigA.Play("backtrigerStop");
        }
        else
        {
            thisShoot.PlayOneShot(hammer);
            backtrigA.Play("backtriger");
        }
    }
    void dugmePre()
    {
        StartCoroutine("dugmeS");
    }
    /// <summary>
    /// Each call toggles dugmeOn, so calls alternate between removing and inserting a magazine.
    /// </summary>
    IEnumerator dugmeS()
    {
        dugmeOn = !dugmeOn;

        if (dugmeOn)
        {
            // Dropping the magazine keeps only a round in a closed, loaded chamber. For example,
            // 12 rounds with the bolt closed and ammo off leaves 1 round.
            if (brojmetkova > 0 && repetirOn == false && !firstRecoil)
            {
                if (!_gameControl.ammo)
                {
                    brojmetkova = 1;
                }
                else
                {
                    brojmetkova = 0;
                }
                firstRecoil = false;
            }
            else
            {
                firstRecoil = true;
                brojmetkova = 0;
                metakCev.GetComponent<SpriteRenderer>().enabled = false;
            }

            // The two checks differ only in _gameControl.ammo. With BulletNum 30, "PozoviReklamu"
            // is sent after 90 shots, unless a purchase flag is set.
            if (!_gameControl.ammo && bulletfired >= BulletNum * 3 && detectSwipe.kupljenaApp == false)
            {
                if (_buysetup.isbought == false)
                {
                    GameObject.Find("Canvas").SendMessage("PozoviReklamu");
                    Debug.Log("reklama Pozvana");
                    bulletfired = 0;
                }
            }
            if (_gameControl.ammo && bulletfired >= BulletNum * 3 && detectSwipe.kupljenaApp == false)
            {
                if (_buysetup.isbought == false)
                {
                    GameObject.Find("Canvas").SendMessage("PozoviReklamu");
                    Debug.Log("reklama Pozvana");
                    bulletfired = 0;
                }
            }

            sarzerA.Play("sarzer");
            cauraObj.GetComponent<SpriteRenderer>().enabled = false;
            thisShoot.PlayOneShot(clipOut);
            yield return new WaitForSeconds(0.01f);
        }
        if (!dugmeOn)
        {
            // A magazine inserted into an empty weapon leaves firstRecoil true, so a bolt stroke
            // is needed before firing. The new rounds add to the count, for example 1 + 30 = 31.
            if (brojmetkova == 0)
            {
                firstRecoil = true;
            }
            else
            {
                firstRecoil = false;
            }
            cauraObj.GetComponent<SpriteRenderer>().enabled = false;
            thisShoot.PlayOneShot(clipIn);
            brojmetkova = brojmetkova + BulletNum;
            sarzerA.Play("sarzerStop");
            yield return new WaitForSeconds(0.28f);
    
            // A short rotation kick follows the insertion, then the rotation returns to rest.
            shakeRotate.rotateFloat = 0.25f;
            shakeRotate.rotate = -2;
            yield return new WaitForSeconds(0.06f);
            shakeRotate.rotateFloat = 0.14f;
            shakeRotate.rotate = 0;



        }
    }
    /// <summary>
    /// Fires repeatedly while the burst flag holds, rounds remain and a round is chambered. In slow
    /// motion the delay is divided by 0.25, so 0.125 becomes 0.5 s of game time.
    /// </summary>
    IEnumerator rafalControl()
    {
        while (rafalBool && brojmetkova > 0 && !firstRecoil)
        {
            if (!_gameControl.slowmo && brojmetkova != 0)
            {
                okidacOn = true;
                recoil();
                yield return new WaitForSeconds(rafalFloat);
            }
            if (_gameControl.slowmo && brojmetkova != 0)
            {
                okidacOn = true;
                recoil();
                yield return new WaitForSeconds(rafalFloat/0.25f);
            }
        
            
           

        }
    }
    /// <summary>
    /// Outside the editor these call Java methods named "Flash" and "Vibrate" on the current
    /// Android activity, which must define them.
    /// </summary>
    public void Options()
    {
        if (_gameControl.flash)
        {
            Debug.Log("Blic");
            if (!Application.isEditor)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    jo.Call("Flash", string.Empty);
            }
        }
        if (_gameControl.vibrate)
        {
            if (!Application.isEditor)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    jo.Call("Vibrate", string.Empty);
            }
        }
    }
    /// <summary>
    /// Advances the selector and wraps to 1 after lock_state_num. With rafal and lock_state_num 4,
    /// the modes run locked, auto, semi, auto, then case 4 sets 0 and the next call reaches 1,
    /// locked. Without rafal and 3 positions, case 3 locks and resets to 1, so later calls
    /// alternate between semi and locked.
    /// </summary>
    void kocnicaMode()
    {
        if (switchKocnica != lock_state_num)
        {
            switchKocnica++;
        }
        else
        {
            switchKocnica = 1;
        }
        switch (switchKocnica)
        {
            case 1:
                rafalBool = false;
                rafalBo = false;
                kocnicaA.Play("auto_locked");
                kocnicaOn = true;
                if (m16)
                {
                    GameObject plocicaD = GameObject.Find("Plocica_dole");
                    plocicaD.GetComponent<SpriteRenderer>().enabled = false;
                    GameObject plocicaG = GameObject.Find("Plocica_gore");
                    plocicaG.GetComponent<SpriteRenderer>().enabled = true;
                }
                break;
            case 2:
                if (rafal)
                {
                    kocnicaA.Play("locked_auto");
                    rafalBool = true;
                    rafalBo = true;
                    kocnicaOn = false;
                    if (m16)
                    {
                        GameObject plocicaD = GameObject.Find("Plocica_dole");
                        plocicaD.GetComponent<SpriteRenderer>().enabled = true;
                        GameObject plocicaG = GameObject.Find("Plocica_gore");
                        plocicaG.GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
                else
                {
                    rafalBool = false;
                    rafalBo = false;
                    kocnicaA.Play("semi_auto");
                    kocnicaOn = false;
                }
                break;
            case 3:
                if (rafal)
                {
                    kocnicaA.Play("auto_semi");
                    rafalBool = false;
                    rafalBo = false;
                    kocnicaOn = false;
                }
                else
                {
                    rafalBool = false;
                    rafalBo = false;
                    kocnicaA.Play("auto_semi");
                    kocnicaOn = true;
                    switchKocnica = 1;
                }
                break;
            case 4:
                kocnicaA.Play("semi_auto");
                rafalBool = true;
                rafalBo = true;
                kocnicaOn = false;
                switchKocnica = 0;
                break;
        }
    }
    /// <summary>
    /// Ejects an unfired round and lowers the count. After 0.1 s the next round is shown only if
    /// rounds remain and the chamber is loaded. The loose-round sound plays 0.6 s later.
    /// </summary>
    IEnumerator metakWait()
    {
        if (!m16)
        {
            BulletsAnim();
            brojmetkova--;
            metakOff();
            yield return new WaitForSeconds(0.1f);
            if (brojmetkova > 0)
            {
                if (!firstRecoil)
                {
                    metakOn();
                }
                else
                {
                    metakOff();
                }
            }

            else
            {
                metakOff();
            }
        }
        else
        {
            BulletsAnim();
            brojmetkova--;
            metakOff();
            yield return new WaitForSeconds(0.1f);
            if (brojmetkova > 0)
            {
                if (!firstRecoil)
                {
                    metakOn();
                }
                else
                {
                    metakOff();
                }
            }


            else
            {
                metakOff();
            }
        }

        yield return new WaitForSeconds(0.6f);
        thisShoot.PlayOneShot(bullets);
    }
    void recoilBut()
    {
        StartCoroutine("recoilWait");
    }
    /// <summary>
    /// Manual bolt cycle. If the bolt is closed, okidacOn is cleared so the opening recoil cannot
    /// fire, and the second recoil closes the bolt and chambers a round. If the bolt is already
    /// open, only the closing recoil runs.
    /// </summary>
    IEnumerator recoilWait()
    {

        if (repetirOn == false)
        {
            cauraObj.GetComponent<SpriteRenderer>().enabled = false;
            thisShoot.PlayOneShot(repBack);
            okidacOn = false;
            recoil();
            yield return new WaitForSeconds(0.1f);
        }
        recoil();
        thisShoot.PlayOneShot(repFwd);
    }
    /// <summary>
    /// Lets a GUI control pull the trigger exactly as a click on the trigger does.
    /// </summary>
    void OkidacGui()
    {
        Okidac();
    }
    /// <summary>
    /// Mouse-up behaviour for GUI controls, without the button color or rotation reset.
    /// </summary>
    void okidacStopGui()
    {
        okidacA.Play("okidacstop");
        rafalBool = false;
        if (rep)
        {
            recoil();
            rep = false;
            thisShoot.PlayOneShot(repFwd);
        }
        else
        {
            rep = false;
        }
    }
}
