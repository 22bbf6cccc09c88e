// The host's part of the game: the scene and the prefabs that Unity would load from the game's assets,
// each part named and wired as the scripts find it. Art is blank: sprites and clips are named
// placeholders. Carousel positions: 1, 3 pistols; 2 M16 (m16 plate); 4 AK (kalasLock); 5 shotgun;
// 6 minigun; 7, 8, 10 rifles; 9 FMG-9; 11 bolt gun. Every rifle has the gizmo slide.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Objects given to Host.Register serve as prefabs. guicontrol destroys their clones by name, such
/// as MeniRotate(Clone) or the chosen position followed by (Clone), so registered names must match
/// the carousel positions and the names the scripts look up.
/// </summary>
public static class Scena
{
	public static void Build(string bannerUrl)
	{
		// Mirror.Ogled follows Mirror's enabled state through OnEnable and OnDisable; the
		// component is switched off here, so the mirrored view starts off.
		GameObject cam = O("Main Camera", null, 0, 0, typeof(Camera), typeof(Mirror));
		// Camera.main only returns an active object tagged MainCamera, so without this tag no
		// screen point could become a ray.
		cam.tag = "MainCamera";
		// At z -10, looking along +z, the camera's rays reach everything built at z 0. A depth-1
		// box at z 0 is hit at distance 9.5.
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.GetComponent<Mirror>().enabled = false;
		O("PixelCamera", null, 0, 0, typeof(Camera), typeof(PixelDensityCamera));

		GameObject canvas = O("Canvas", null, 0, 0, typeof(guicontrol), typeof(Animator));
		guicontrol gui = canvas.GetComponent<guicontrol>();
		gui.settingsPanel = Panel("settingsPanel", canvas);
		gui.infoPanel = Panel("infoPanel", canvas);
		gui.moreGamesPanel = Panel("moreGamesPanel", canvas);
		O("count", canvas, 0, 0, typeof(Text), typeof(count));
		GameObject login = O("btn_GPlogin", canvas, 0, 0, typeof(Image));
		O("Text", login, 0, 0, typeof(Text));

		_gameControl game = O("_gameControl", null, 0, 0, typeof(_gameControl), typeof(_gunMenu)).GetComponent<_gameControl>();
		game.panelExit = Panel("panelExit", canvas);
		// Both scripts get the same panel object, so showing or hiding it through either one
		// affects both.
		game.moreGamesPanel = gui.moreGamesPanel;
		game.DescrObj = O("Descr", canvas, 0, 0, typeof(Text));
		game.GetComponent<_gunMenu>().elements = 11;

		O("TheGame", null, 0, 0);
		// In its Start, swipeX on this object restores the last chosen position from the
		// PlayerPrefs key pozOruzja.
		O("GO", null, 0, 0, typeof(swipeX));
		// proizvod must be set before _Univerzalni_IAP.Start registers a product under that id.
		O("_Univerzalni_IAP", null, 0, 0, typeof(_Univerzalni_IAP)).GetComponent<_Univerzalni_IAP>().proizvod = "full_version";
		O("_gplay", null, 0, 0, typeof(_gplay));
		O("_buysetup", null, 0, 0, typeof(_buysetup));
		_banner banner = O("_banner", null, 0, 0, typeof(_banner)).GetComponent<_banner>();
		banner.PACKAGE_NAME = "com.example.guns";
		banner.SIZE = "728x90";
		banner.MARKET_NAME = "google";
		banner.URL_LOCATION = bannerUrl;
		banner.UrlMat = new Material { name = "banner" };
		// The name banner is the one Program's send command accepts for openHere. At y 4.4 the
		// object sits just under the top edge of the view, which has a half-height of 5.
		banner.banners = new[] { O("banner", null, 0, 4.4f, typeof(SpriteRenderer), typeof(_bannerURL)) };
		banner.SlideShowPause = 5;
		// O gives each of these a clip with its own name. Scripts find them by name, as MusicOnOff
		// does when it mutes menuMusic.
		foreach (string n in new[] { "ClipAudio", "MenuAudio", "menuMusic", "Click", "LockAudio", "BtrigerAudio", "RepetirStopAudio", "triger", "TrigerAudio", "RepetirStartAudio", "OutSlide" })
			O(n, null, 0, 0, typeof(AudioSource));
		foreach (string n in new[] { "Caure", "Meci", "SniperSmoke", "Smoke" })
			O(n, null, 0, 0, typeof(ParticleSystem));
		O("FPSDisplay", null, 0, 0, typeof(FPSDisplay));
		O("checkVariables", null, 0, 0, typeof(checkVariables));

		GameObject menu = O("Menu", null, 0, 0);
		GameObject button = Part("HandGunsButtOn", menu, 0, 0, typeof(SpriteRenderer), typeof(_startMenu));
		_startMenu start = button.GetComponent<_startMenu>();
		start.weapons = button;
		start.S0 = new Sprite { name = "HandGunsButtOn" };
		start.S1 = new Sprite { name = "HandGunsButtOnPressed" };
		Host.Register("Menu", menu);

		GameObject carousel = O("MeniRotate", null, 0, 0);
		detectSwipe swipe = O("SwipeArea", carousel, 0, 0, typeof(BoxCollider), typeof(AudioSource), typeof(detectSwipe)).GetComponent<detectSwipe>();
		// With a 1920x1080 screen and orthographic size 5, the view is about 17.8 by 10 units, so
		// this 16 by 8 box covers most of it.
		swipe.GetComponent<BoxCollider>().size = new Vector3(16, 8, 1);
		// At z -1 the sound button's box spans z -1.5 to -0.5 and is hit at distance 8.5, nearer
		// than the swipe box at 9.5. Raycast keeps the nearest hit, so a tap where the two overlap
		// (x 7.7 to 8) goes to the sound button.
		O("SndOnOff", carousel, 8.2f, 4.5f, typeof(BoxCollider), typeof(MusicOnOff)).transform.localPosition += new Vector3(0, 0, -1);
		swipe.choose = Clip("choose");
		swipe.swipe = Clip("swipe");
		for (int i = 1; i <= 11; i++)
		{
			menu_cyl weapon = O(i.ToString(), carousel, 0, 0, typeof(menu_cyl)).GetComponent<menu_cyl>();
			weapon.broj = i;
			// The 11 positions are spread evenly: 1 at 0 degrees, 2 at about 32.7, and 11 at about
			// 327.3.
			weapon.circle = (i - 1) * 360f / 11;
			O("go_pro", weapon.gameObject, 0, 1, typeof(SpriteRenderer));
		}
		Host.Register("MeniRotate", carousel);

		// The second number is the magazine size and the third lock_state_num; only position 7
		// gets 4.
		Rifle("1", 9, 3, pistol: true);
		Rifle("2", 30, 3, m16: true);
		Rifle("3", 15, 3, pistol: true);
		Rifle("4", 30, 3, ak: true);
		Shotgun("5");
		Minigun("6");
		Rifle("7", 30, 4);
		Rifle("8", 30, 3);
		Rifle("9", 16, 3, fmg9: true);
		Rifle("10", 30, 3);
		BoltGun("11");
		Host.Register("fire", O("fire", null, 7, 0.5f, typeof(SpriteRenderer), typeof(fire)));
		Host.Register("caura", O("caura", null, 1.5f, 0.5f, typeof(Animator), typeof(AudioSource), typeof(caura)));
		Host.Register("metak", O("metak", null, 1.2f, 0.3f, typeof(SpriteRenderer)));
	}

	/// <summary>
	/// The root carries shakeRotate, so its rotation turns the whole gun. rafal is set on every gun
	/// built here except the AK, and puska on every gun except the pistols.
	/// </summary>
	static void Rifle(string position, int bullets, int lockStates, bool pistol = false, bool m16 = false, bool ak = false, bool fmg9 = false)
	{
		GameObject root = O(position, null, 0, 0, typeof(shakeRotate), typeof(cameraAspect));
		GameObject body = O("Telo", root, 0, 0, typeof(Control_Rifle), typeof(Animation), typeof(Animator), typeof(AudioSource), typeof(SpriteRenderer), typeof(renderOrder));
		body.GetComponent<renderOrder>().rendererOrder = 2;
		Control_Rifle r = body.GetComponent<Control_Rifle>();
		r.BulletNum = bullets;
		r.lock_state_num = lockStates;
		r.rafal = !ak;
		r.puska = !pistol;
		r.m16 = m16;
		r.fmg9 = fmg9;
		(r.pucanj, r.repBack, r.repFwd, r.hammer, r.clipIn, r.clipOut, r.prazan, r.shells, r.bullets) =
			(Clip("pucanj"), Clip("repBack"), Clip("repFwd"), Clip("hammer"), Clip("clipIn"), Clip("clipOut"), Clip("prazan"), Clip("shells"), Clip("bullets"));
		r.repetirObj = Part("repetir", body, 0, 0, typeof(gizmo));
		// Part's 1 x 1 collider is widened to 2 by 0.8, which gives the slide a larger area to
		// tap.
		r.repetirObj.GetComponent<BoxCollider>().size = new Vector3(2, 0.8f, 1);
		r.repetirObj.GetComponent<gizmo>().XlockMax = -1;
		r.metakCev = O("metakCev", body, 1.2f, 0.3f, typeof(SpriteRenderer));
		r.cauraObj = O("cauraObj", body, 1.5f, 0.5f, typeof(SpriteRenderer));
		r.dugme = Part("dugme", body, 0, -2.5f, typeof(SpriteRenderer));
		r.backTrig = Part("backTrig", body, -4, 1.2f);
		r.okidac = Part("okidac", body, -2.5f, -1.5f);
		r.kocnica = Part("kocnica", body, -5.5f, -1, typeof(AudioSource));
		if (ak)
		{
			// kalasLock is added after creation, so it uses the AudioSource that O already gave
			// kocnica, with a clip named kocnica.
			kalasLock selector = r.kocnica.AddComponent<kalasLock>();
			selector.on = Clip("on");
			selector.off = Clip("off");
		}
		r.sarzer = O("sarzer", body, 0.5f, -1.5f, typeof(Animator));
		r.repetirPlocica = Part("repetirPlocica", body, 3, 1.5f);
		if (m16)
		{
			O("Plocica_dole", body, 3, 1, typeof(SpriteRenderer));
			O("Plocica_gore", body, 3, 2, typeof(SpriteRenderer));
			O("Kundak", body, 6, 0, typeof(AudioSource));
		}
		O("eff_pucaj", root, 7, 0.5f, typeof(ParticleSystem));
		Host.Register(position, root);
	}

	static void Shotgun(string position)
	{
		// Unlike Rifle's root, this one has no shakeRotate, so shakeRotate's rotation never moves
		// the shotgun.
		GameObject root = O(position, null, 0, 0, typeof(cameraAspect));
		GameObject body = O("Telo", root, 0, 0, typeof(Control_Shotgun), typeof(Animation), typeof(Animator), typeof(AudioSource));
		Control_Shotgun s = body.GetComponent<Control_Shotgun>();
		s.BulletNum = 2;
		(s.pucanj, s.otvori, s.zatvori, s.prazan, s.shells) = (Clip("pucanj"), Clip("otvori"), Clip("zatvori"), Clip("prazan"), Clip("shells"));
		s.repetirObj = Part("repetir", body, 2, 1);
		s.dugme = Part("dugme", body, 0, -2, typeof(SpriteRenderer));
		s.metakCev = O("metakCev", body, 2, 0.5f, typeof(SpriteRenderer));
		s.cauraObj = O("cauraObj", body, 2.5f, 0.5f, typeof(SpriteRenderer));
		s.backTrig = Part("backTrig", body, -4, 1.2f);
		s.okidac = Part("okidac", body, -2.5f, -1.5f);
		s.kocnica = O("kocnica", body, -4, -0.5f, typeof(Animator), typeof(AudioSource));
		s.sarzer = O("sarzer", body, 1, -1, typeof(Animator));
		// i % 2 chooses the column and i / 2 the row: bullet1 at (5, 3), bullet2 at (6, 3),
		// puknut1 at (5, 2), puknut2 at (6, 2).
		GameObject[] icons = new[] { "bullet1", "bullet2", "puknut1", "puknut2" }.Select((n, i) => O(n, body, 5 + i % 2, 3 - i / 2, typeof(SpriteRenderer))).ToArray();
		foreach (GameObject icon in icons) icon.SetActive(false);
		(s.bullet1, s.bullet2, s.puknut1, s.puknut2) = (icons[0], icons[1], icons[2], icons[3]);
		gizmoAngle lever = Part("poluga", body, -5.2f, -3, typeof(gizmoAngle)).GetComponent<gizmoAngle>();
		(lever.XlockMin, lever.XlockMax, lever.y, lever.mosha) = (-5, -6, -3, Clip("mosha"));
		gizmoUp upper = Part("polugaGore", body, -5.2f, -4, typeof(gizmoUp)).GetComponent<gizmoUp>();
		(upper.XlockMin, upper.XlockMax, upper.y) = (-5, -6, -4);
		// The shell has no parent and is registered on its own. Part gives it the Animator that
		// destroythis reads to detect the metakIn state.
		s.metakload = Part("Metak 17", null, 6, -3.5f, typeof(SpriteRenderer), typeof(destroythis));
		Host.Register("Metak 17", s.metakload);
		O("GameObject", root, 0, 0);
		O("eff_pucaj", root, 7, 0.5f, typeof(ParticleSystem));
		Host.Register(position, root);
	}

	static void Minigun(string position)
	{
		GameObject root = O(position, null, 0, 0, typeof(cameraAspectPersp));
		O("Telo", root, 0, 0, typeof(SpriteRenderer));
		// These parts are built with O and an explicit BoxCollider, so unlike Part they get no
		// Animator.
		clip_script_vul clip = O("clip_full", root, 0, -2.5f, typeof(BoxCollider), typeof(Animation), typeof(AudioSource), typeof(clip_script_vul)).GetComponent<clip_script_vul>();
		(clip.clip_in, clip.clip_out) = (Clip("clip_in"), Clip("clip_out"));
		lock_script_vul lockVul = O("lock", root, -4, 1, typeof(BoxCollider), typeof(Animation), typeof(AudioSource), typeof(lock_script_vul)).GetComponent<lock_script_vul>();
		(lockVul.start_gun, lockVul.minigun_end, lockVul.minigun_working) = (Clip("start_gun"), Clip("minigun_end"), Clip("minigun_working"));
		trigger_script_vul trigger = O("trigger", root, -2.5f, -1.5f, typeof(BoxCollider), typeof(AudioSource), typeof(trigger_script_vul)).GetComponent<trigger_script_vul>();
		(trigger.pucanj, trigger.prazan) = (Clip("pucanj"), Clip("prazan"));
		trigger.redenik = O("redenik", root, 1, -1.5f, typeof(SpriteRenderer));
		// trigger_script_vul emits one particle from this system for each shot.
		trigger.plamen = O("eff_pucaj", root, 7, 0, typeof(ParticleSystem));
		O("cevi", root, 4, 0, typeof(vulcan_cyl));
		O("kuciste", root, 4, 0, typeof(cev)).GetComponent<cev>().circle = 30;
		// trigger_script_vul finds this object by the name gui_bullets in its Start.
		O("gui_bullets", root, 0, 0, typeof(bullets_vul));
		Host.Register(position, root);
	}

	static void BoltGun(string position)
	{
		GameObject root = O(position, null, 0, 0, typeof(cameraAspect));
		Kontroler k = O("Telo", root, 0, 0, typeof(Kontroler), typeof(Animator), typeof(AudioSource)).GetComponent<Kontroler>();
		k.metakCev = O("metakCev", k.gameObject, 2, 0.3f, typeof(SpriteRenderer));
		k.repetirObj = Part("repetir", k.gameObject, 2, 1);
		k.backTrig = Part("backTrig", k.gameObject, -4, 1.2f);
		k.okidac = Part("okidac", k.gameObject, -2.5f, -1.5f);
		k.kocnica = Part("kocnica", k.gameObject, -5.5f, -1);
		Host.Register(position, root);
	}

	/// <summary>A new object at (x, y) under parent, with these components; a sound source plays a
	/// clip of the object's name.</summary>
	static GameObject O(string name, GameObject parent, float x, float y, params Type[] components)
	{
		GameObject g = new GameObject(name, components);
		if (parent != null) g.transform.parent = parent.transform;
		// The position is set after parenting, so x and y are relative to the parent; z is always
		// 0.
		g.transform.localPosition = new Vector3(x, y, 0);
		g.transform.localScale = Vector3.one;
		// A clip is set only for a source present at creation; an AudioSource added later through
		// AddComponent gets none here.
		if (g.GetComponent<AudioSource>() is AudioSource a) a.clip = Clip(name);
		return g;
	}

	/// <summary>A part that a tap finds: an Animator and a 1 x 1 box collider.</summary>
	static GameObject Part(string name, GameObject parent, float x, float y, params Type[] more) =>
		O(name, parent, x, y, new[] { typeof(Animator), typeof(BoxCollider) }.Concat(more).ToArray());

	static GameObject Panel(string name, GameObject canvas)
	{
		GameObject g = O(name, canvas, 0, 0);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Each call creates a new clip, so clips with equal names are still different objects; only
	/// the name shows in printed sound lines.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name };
}
