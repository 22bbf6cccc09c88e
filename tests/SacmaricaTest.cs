/*
 * Exercises the shotgun. The constructor selects weapon 5 and clears the log, so each test sees
 * only its own lines. Loading opens the action with the button, taps shell objects and closes it.
 * A shell counts only after its insert animation ends. Other tests cover sounds and colours,
 * trigger clicks, the safety cycle, lever drags, a jammed lever and mirroring.
 */
using UnityEngine;
using Xunit;

/// <summary>The shotgun (Control_Shotgun, destroythis, gizmoAngle, gizmoUp).</summary>
public class SacmaricaTest : Igra
{
	public SacmaricaTest() { Oruzje(5); Host.Lines.Clear(); }

	/// <summary>
	/// Hides the inherited helper so taps default to 0.7 seconds. That is longer than the
	/// half-second shell insert.
	/// </summary>
	static new void Tap(string ime, float cekaj = 0.7f) => Igra.Tap(ime, cekaj);
	static void Napuni(int metaka) { Tap("dugme"); for (int i = 0; i < metaka; i++) Tap("Metak 17(Clone)"); Tap("dugme"); }

	[Fact]
	public void OtvoriNapuniZatvoriIOpaliOba()
	{
		Napuni(2);
		Assert.Equal(2, Control_Shotgun.brojmetkova);
		Assert.True(Na<Transform>("bullet1") && Na<Transform>("bullet2"));
		Tap("okidac");
		// The first shot removes bullet2 while bullet1 stays. The second shot then clears bullet1,
		// and both spent shells appear.
		Assert.False(GameObject.Find("bullet2"));
		Tap("okidac");
		Assert.Equal(0, Control_Shotgun.brojmetkova);
		Assert.Equal(2, _gplay.ukupnometkova);
		Assert.Equal(2, Koliko("sound Telo: pucanj"));
		Assert.Equal(2, Koliko("particles Smoke: 20"));
		Assert.True(Na<Transform>("puknut1") && Na<Transform>("puknut2"));
		Assert.False(GameObject.Find("bullet1"));
	}

	[Fact]
	public void MetakUlaziPolaSekundePaSeBroji()
	{
		Tap("dugme");
		// A 0.1-second tap catches the shell mid-animation, so it only counts once the remaining
		// half second passes. Tapping the handle meanwhile opens it and plays the trigger sound.
		Tap("Metak 17(Clone)", 0.1f);
		Assert.True(destroythis.animRun);
		Tap("dugme", 0.1f);
		Tap("repetir", 0.1f);
		Assert.True(Control_Shotgun.rep_open);
		Assert.True(Rekao("sound TrigerAudio: TrigerAudio"));
		Assert.Equal(0, Control_Shotgun.brojmetkova);
		Host.Run(0.5f);
		Assert.False(destroythis.animRun);
		Assert.Equal(1, Control_Shotgun.brojmetkova);
		Host.Run(1.5f);
		Assert.NotNull(GameObject.Find("Metak 17(Clone)"));
		Tap("Metak 17(Clone)", 2);
		Assert.Null(GameObject.Find("Metak 17(Clone)"));
		Tap("repetir");
		Assert.False(Control_Shotgun.rep_open);
		Tap("dugme");
		Assert.True(Na<SpriteRenderer>("metakCev").enabled);
	}

	[Fact]
	public void DugmeOtvaraSivoIZatvaraBijelo()
	{
		Tap("dugme");
		Assert.True(Rekao("sound Telo: otvori") && !Rekao("sound Telo: zatvori"));
		Assert.Equal(Color.gray, Na<SpriteRenderer>("dugme").color);
		Host.Lines.Clear();
		Tap("dugme");
		Assert.True(Rekao("sound Telo: zatvori") && !Rekao("sound Telo: otvori"));
		Assert.Equal(Color.white, Na<SpriteRenderer>("dugme").color);
	}

	[Fact]
	public void OkidacKlikneZakocenOtvorenIliPrazan()
	{
		Tap("dugme");
		Tap("dugme");
		// Three clicks are expected: closed and empty, open with a shell, and loaded but on
		// safety. The shell stays counted as 1.
		Tap("okidac");
		Tap("dugme");
		Tap("Metak 17(Clone)");
		Tap("okidac");
		Tap("dugme");
		Posalji("Telo", "kocnicaMode");
		Posalji("Telo", "kocnicaMode");
		Assert.True(Control_Shotgun.kocnicaOn);
		Tap("okidac");
		Assert.Equal(3, Koliko("sound Telo: prazan"));
		Assert.Equal(1, Control_Shotgun.brojmetkova);
	}

	[Fact]
	public void KocnicaModeKruzi()
	{
		string[] stanja = { "kocnicaOff", "kocnica", "kocnicaOff" };
		foreach (string s in stanja)
		{
			Posalji("Telo", "kocnicaMode");
			Assert.Equal("anim kocnica: " + s, Host.Lines[Host.Lines.Count - 1]);
			Assert.Equal(s == "kocnica", Control_Shotgun.kocnicaOn);
		}
	}

	[Theory]
	[InlineData("poluga")]
	[InlineData("polugaGore")]
	public void PolugaKocniceIspodGranice(string poluga)
	{
		// On either lever, a 70-unit drag left sets the safety and 70 right clears it.
		Program.Command("drag " + poluga + " -70 0");
		Assert.True(Control_Shotgun.kocnicaOn);
		Program.Command("drag " + poluga + " 70 0");
		Assert.False(Control_Shotgun.kocnicaOn);
	}

	[Fact]
	public void ZaglavljenaPolugaNePocinjePotez()
	{
		Control.stuck = true;
		// While jammed, a press leaves the lever animator enabled, but a normal press disables it.
		// A drag made while jammed does not engage the safety.
		Host.Press(Host.ScreenPoint("polugaGore").Value);
		Assert.True(Na<Animator>("polugaGore").enabled);
		Host.Release();
		Control.stuck = false;
		Host.Press(Host.ScreenPoint("polugaGore").Value);
		Assert.False(Na<Animator>("polugaGore").enabled);
		Host.Release();
		Program.Command("drag polugaGore 70 0");
		Control.stuck = true;
		Program.Command("drag polugaGore -140 0");
		Assert.False(Control_Shotgun.kocnicaOn);
	}

	[Fact]
	public void ZrcaljenjeOkreceJednom()
	{
		Posalji("Canvas", "mirrorOnOff");
		Host.Frame();
		Assert.Equal(-1, Na<Transform>("Telo").localScale.x);
		// Each toggle flips the body's x scale once within a frame and leaves mirotrig false.
		Assert.False(Control_Shotgun.mirotrig);
		Posalji("Canvas", "mirrorOnOff");
		Host.Frame();
		Assert.Equal(1, Na<Transform>("Telo").localScale.x);
	}
}
