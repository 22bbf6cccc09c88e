/*
 * Drives the game with Program.Command text commands and Host frames, then reads static fields,
 * PlayerPrefs, scene objects found by name and the lines Host logged. Karusel and Oruzje enter
 * from the main menu. Tests that need saved state before the scene is built restart with Pokreni
 * and a prije action.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Main menu, carousel, entering a weapon, back, settings, purchase state.</summary>
public class IzborniciTest : Igra
{
	static string Opis => Na<Text>("Descr").text;
	static void Karusel() { Program.Command("tap HandGunsButtOn"); Host.Run(1); }

	[Fact]
	public void GumbOruzjaOtvaraKarusel()
	{
		Karusel();
		Assert.Equal(1, _gameControl.menuInt);
		Assert.NotNull(GameObject.Find("MeniRotate(Clone)"));
		Assert.Null(GameObject.Find("Menu(Clone)"));
		Assert.Equal(2, Koliko("activity ShowBanner"));
		Assert.Equal("MAGAZINE SIZE: 9\nAction: Single\nCALIBER: .45 ACP", Opis);
	}

	[Theory]
	[InlineData("info")]
	[InlineData("mGamesBooTRUE")]
	public void OtvorenaPlocaIgnoriraGumb(string ploca)
	{
		Posalji("Canvas", ploca);
		Karusel();
		Assert.Equal(0, _gameControl.menuInt);
		Assert.NotNull(GameObject.Find("Menu(Clone)"));
	}

	[Fact]
	public void SwipeDesnoILijevoKruziKrozJedanaest()
	{
		Karusel();
		// Positions wrap at eleven: a swipe right from 11 gives 1 and a swipe left from 1 gives
		// 11, each stored in pozOruzja, with the description expected from row 1 and then row 0 of
		// oruzja_opis.
		swipeX.pozicija = 11;
		Program.Command("swipe SwipeArea 300 0");
		Assert.Equal(1, swipeX.pozicija);
		Assert.Equal(1, PlayerPrefs.GetInt("pozOruzja"));
		Assert.Equal(detectSwipe.oruzja_opis[1, 1], Opis);
		Program.Command("swipe SwipeArea -300 0");
		Assert.Equal(11, swipeX.pozicija);
		Assert.Equal(11, PlayerPrefs.GetInt("pozOruzja"));
		Assert.Equal(detectSwipe.oruzja_opis[0, 1], Opis);
		Assert.Equal(2, Koliko("sound SwipeArea: swipe"));
		// The restart resets the statics to their launch values, so position 11 can only come back
		// from the saved PlayerPrefs.
		PlayerPrefs.Save();
		Pokreni();
		Assert.Equal(11, swipeX.pozicija);
	}

	[Fact]
	public void OkomitiIliSporiPotezNijeSwipe()
	{
		Karusel();
		// A vertical swipe neither moves nor opens anything, while the horizontal drag spread over
		// 600 leaves the position alone and opens the weapon as a tap would.
		Program.Command("swipe SwipeArea 0 300");
		Assert.Equal(1, swipeX.pozicija);
		Assert.False(Rekao("log otvoriOruzje"));
		Host.Drag("SwipeArea", 300, 0, 600);
		Assert.Equal(1, swipeX.pozicija);
		Assert.True(Rekao("log otvoriOruzje"));
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void ZnakZakljucanogPratiKupiti(int kupiti, bool vidljiv)
	{
		PlayerPrefs.SetInt("kupiti", kupiti);
		Karusel();
		Assert.Equal(vidljiv, GameObject.Find("3").transform.Find("go_pro").GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void TapUlaziUOruzjeSReklamomSamoPrviPut()
	{
		Karusel();
		// The first entry shows an interstitial, and the second entry, after Escape back to the
		// carousel, does not, so the count stays 1.
		swipeX.pozicija = 3;
		Program.Command("tap SwipeArea");
		Host.Run(1);
		Assert.Equal("TheGame", GameObject.Find("3(Clone)").transform.parent.name);
		Assert.Null(GameObject.Find("MeniRotate(Clone)"));
		Assert.True(Rekao("activity HideBanner"));
		Assert.True(Rekao("activity callFlurry_single: Redni Broj:3(Clone)"));
		Program.Command("key Escape");
		Host.Run(1);
		Program.Command("tap SwipeArea");
		Host.Run(1);
		Assert.NotNull(GameObject.Find("3(Clone)"));
		Assert.Equal(1, Koliko("activity ShowInterstitial"));
	}

	[Fact]
	public void KupljenaKopijaUlaziBezReklame()
	{
		Pokreni(prije: () => PlayerPrefs.SetInt("kupljenaAplikacija", 1));
		Oruzje(3);
		Assert.NotNull(GameObject.Find("3(Clone)"));
		Assert.False(Rekao("activity ShowInterstitial"));
		Assert.False(Rekao("activity ShowBanner"));
	}

	[Fact]
	public void ZakljucanoOruzjeTrgovinaOdbija()
	{
		Pokreni(prije: () => PlayerPrefs.SetInt("kupiti", 1));
		Oruzje(4);
		// The stub store declines unless PayNext was called, and the decline deletes kupiti and
		// returns to the main menu without opening weapon 4.
		Assert.True(Rekao("store purchase full_version: declined"));
		Assert.False(PlayerPrefs.HasKey("kupiti"));
		Assert.Equal(0, _gameControl.menuInt);
		Assert.NotNull(GameObject.Find("Menu(Clone)"));
		Assert.Null(GameObject.Find("4(Clone)"));
	}

	[Fact]
	public void SendPritisceSamoGumbe()
	{
		// Console output is captured to read the command's reply and is restored in finally even
		// if the command throws; send reaches only buttons, so Kupljena must not run.
		TextWriter konzola = Console.Out;
		StringWriter izlaz = new StringWriter();
		Console.SetOut(izlaz);
		try { Posalji("_gameControl", "Kupljena"); }
		finally { Console.SetOut(konzola); }
		Assert.Equal("no button Kupljena", izlaz.ToString().Trim());
		Assert.False(_buysetup.isbought || PlayerPrefs.HasKey("kupljenaAplikacija"));
	}

	[Fact]
	public void PlacenaKupnjaSpremaKupljenoIGasiReklame()
	{
		Pokreni(prije: () => PlayerPrefs.SetInt("kupiti", 1));
		// PayNext comes before entering weapon 4, whose entry starts the purchase; clearing Lines
		// afterwards leaves only the second entry's lines for the interstitial check.
		UnityEngine.Purchasing.TestStore.PayNext();
		Oruzje(4);
		Assert.True(Rekao("store purchase full_version: paid"));
		Assert.True(_buysetup.isbought && detectSwipe.kupljenaApp);
		Assert.Equal(0, PlayerPrefs.GetInt("kupiti"));
		Assert.Equal(1, PlayerPrefs.GetInt("kupljenaAplikacija"));
		Program.Command("key Escape");
		Host.Run(1);
		Host.Lines.Clear();
		Oruzje(4);
		Assert.NotNull(GameObject.Find("4(Clone)"));
		Assert.False(Rekao("activity ShowInterstitial"));
	}

	[Theory]
	[InlineData("kupiti", -1, false)]
	[InlineData("kupljenaAplikacija", 1, true)]
	public void BuysetupCitaSpremljenuKupnju(string kljuc, int vrijednost, bool kupljenaApp)
	{
		// Either saved key makes isbought true at start, but only kupljenaAplikacija sets
		// kupljenaApp.
		Pokreni(prije: () => PlayerPrefs.SetInt(kljuc, vrijednost));
		Assert.True(_buysetup.isbought);
		Assert.Equal(kupljenaApp, detectSwipe.kupljenaApp);
	}

	[Fact]
	public void EscapeVodiNazadPaOtvaraIZatvaraIzlaz()
	{
		GameObject izlaz = Na<_gameControl>("_gameControl").panelExit;
		Oruzje(2);
		// Each Escape goes one step back: weapon to carousel, carousel to main menu, main menu to
		// the exit panel, which the next Escape closes; ExitGame then sets Host.quit and writes
		// PlayerPrefs.json.
		Program.Command("key Escape");
		Host.Run(1);
		Assert.Equal(1, _gameControl.menuInt);
		Assert.Null(GameObject.Find("2(Clone)"));
		Assert.NotNull(GameObject.Find("MeniRotate(Clone)"));
		Assert.Equal(1, guicontrol.P);
		Program.Command("key Escape");
		Host.Run(1);
		Assert.Equal(0, _gameControl.menuInt);
		Assert.Null(GameObject.Find("MeniRotate(Clone)"));
		Program.Command("key Escape");
		Host.Run(1);
		Assert.True(izlaz.activeSelf);
		Assert.Null(GameObject.Find("Menu(Clone)"));
		Program.Command("key Escape");
		Host.Run(1);
		Assert.False(izlaz.activeSelf);
		Assert.NotNull(GameObject.Find("Menu(Clone)"));
		Program.Command("send _gameControl ExitGame");
		Assert.True(Host.quit);
		Assert.True(File.Exists(Path.Combine(podaci, "PlayerPrefs.json")));
	}

	[Fact]
	public void EscapeNajprijeZatvaraOtvorenuPlocu()
	{
		Karusel();
		// An open panel takes the Escape first: more games closes with menuInt still 1, info
		// closes and also leaves for the main menu, and info opened there closes without opening
		// the exit panel.
		Posalji("Canvas", "mGamesBooTRUE");
		Program.Command("key Escape");
		Host.Run(1);
		Assert.False(guicontrol.moreGamesActive || Na<guicontrol>("Canvas").moreGamesPanel.activeSelf);
		Assert.Equal(1, _gameControl.menuInt);
		Posalji("Canvas", "info");
		Program.Command("key Escape");
		Host.Run(1);
		Assert.False(guicontrol.infoOn);
		Assert.Equal(0, _gameControl.menuInt);
		Assert.NotNull(GameObject.Find("Menu(Clone)"));
		Posalji("Canvas", "info");
		Program.Command("key Escape");
		Host.Run(1);
		Assert.False(guicontrol.infoOn || Na<_gameControl>("_gameControl").panelExit.activeSelf);
	}

	[Theory]
	[InlineData(false, 1, 0)]
	[InlineData(true, 0, 4)]
	public void CetvrtiPovratakDajeReklamuNekupljenoj(bool kupljena, int reklama, int p)
	{
		Pokreni(prije: () => { if (kupljena) PlayerPrefs.SetInt("kupljenaAplikacija", 1); });
		Oruzje(1);
		// guicontrol.P counts returns from a weapon, 1 after one Escape in the test above. Three
		// returns give 3; the fourth Escape makes an unbought copy show one interstitial with P
		// back at 0, while a bought copy shows none and reaches 4.
		for (int i = 0; i < 3; i++)
		{
			Program.Command("key Escape");
			Host.Run(1);
			Program.Command("tap SwipeArea");
			Host.Run(1);
		}
		Host.Lines.Clear();
		Program.Command("key Escape");
		Assert.Equal(reklama, Koliko("activity ShowInterstitial"));
		Assert.Equal(p, guicontrol.P);
	}

	[Fact]
	public void PostavkeGaseTapoveAEscapeIhSamoZatvara()
	{
		Oruzje(2);
		// With settings open a tap on dugme plays no clipIn, and Escape closes only the settings,
		// leaving weapon 2 open.
		Posalji("Canvas", "settingsOn");
		Program.Command("tap dugme");
		Assert.False(Rekao("sound Telo: clipIn"));
		Program.Command("key Escape");
		Host.Run(1);
		Assert.False(guicontrol.settingsBool);
		Assert.False(Na<guicontrol>("Canvas").settingsPanel.activeSelf);
		Assert.NotNull(GameObject.Find("2(Clone)"));
	}

	[Fact]
	public void SvakiPrekidacMijenjaSvojuOpciju()
	{
		string[] prekidaci = { "slowmoOnOff", "ammoOnOff", "flashOnOff", "vibrateOnOff", "rafalOnOff", "camOnOff", "mirrorOnOff" };
		// Each pass sends all seven toggles once, so every flag is expected true after the first
		// pass and false after the second, which needs all of them false at launch.
		foreach (bool ukljuceno in new[] { true, false })
		{
			foreach (string p in prekidaci) Posalji("Canvas", p);
			Assert.All(new[] { _gameControl.slowmo, _gameControl.ammo, _gameControl.flash, _gameControl.vibrate, _gameControl.rafal, guicontrol.camOn, _gameControl.mirror },
				v => Assert.Equal(ukljuceno, v));
		}
	}

	[Fact]
	public void KameraSeUkljucujeUOruzjuIGasiUIzborniku()
	{
		// Turned on in the main menu, the option enables Mirror only inside a weapon; two Escapes
		// back to the main menu disable it and clear Mirror.Ogled.
		Posalji("Canvas", "camOnOff");
		Oruzje(1);
		Assert.True(Na<Mirror>("Main Camera").enabled && Mirror.Ogled);
		Program.Command("key Escape");
		Host.Run(1);
		Program.Command("key Escape");
		Host.Run(1);
		Assert.False(Na<Mirror>("Main Camera").enabled || Mirror.Ogled);
	}
}
