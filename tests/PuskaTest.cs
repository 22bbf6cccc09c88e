/*
 * Drives the rifle through its steps and checks the static round count, the shots total, and the
 * logged sounds, animations and particles. The helpers fix the order the tests rely on: magazine,
 * charging handle, safety, then trigger, each followed by half a second of simulated time. Jams,
 * burst fire, slow motion and the interstitial are covered too.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rifle (Control_Rifle with gizmo, kalasLock, shakeRotate, count).</summary>
public class PuskaTest : Igra
{
	static void Sarzer() { Program.Command("tap dugme"); Host.Run(0.5f); }
	/// <summary>
	/// A 200-unit leftward drag is a full pull. The 40-unit drag used later counts only as a
	/// partial one.
	/// </summary>
	static void Repetiraj() { Program.Command("drag repetir -200 0"); Host.Run(0.5f); }
	/// <summary>
	/// Each call advances the safety one state. From the locked start, one call gives automatic and
	/// two give semi-automatic.
	/// </summary>
	static void Kocnica(int puta) { for (int i = 0; i < puta; i++) Posalji("Telo", "kocnicaMode"); }
	static void Pucaj() { Program.Command("tap okidac"); Host.Run(0.5f); }
	static string Opaljeno => "sound Telo: pucanj";

	[Fact]
	public void SarzerKlizacIOkidacDajuHitac()
	{
		Oruzje(2);
		Sarzer();
		Repetiraj();
		Kocnica(2);
		Pucaj();
		Assert.Equal(29, Control_Rifle.brojmetkova);
		Assert.Equal(1, _gplay.ukupnometkova);
		Assert.True(Rekao(Opaljeno) && Rekao("anim Telo: shake") && Rekao("particles Caure: 1"));
		Assert.Contains("count: 29/30", Host.Texts());
	}

	[Fact]
	public void SarzerVaniIUnutraCuvaMetakUCijevi()
	{
		Oruzje(2);
		Sarzer();
		Assert.Equal(30, Control_Rifle.brojmetkova);
		Kocnica(2);
		Pucaj();
		// Without a handle pull the chamber is empty, so the trigger only clicks and the
		// first-pull flag stays set.
		Assert.True(Control_Rifle.firstRecoil);
		Assert.False(Rekao(Opaljeno));
		Assert.True(Rekao("sound Telo: prazan"));
		Repetiraj();
		Assert.False(Control_Rifle.firstRecoil);
		// Removing the magazine leaves only the chambered round, 1. Reinserting it adds 30 on top,
		// giving 31.
		Sarzer();
		Assert.Equal(1, Control_Rifle.brojmetkova);
		Sarzer();
		Assert.Equal(31, Control_Rifle.brojmetkova);
	}

	[Fact]
	public void RepetiranjeSMetkomUCijeviGaIzbacuje()
	{
		Oruzje(2);
		Sarzer();
		Repetiraj();
		Repetiraj();
		Assert.Equal(29, Control_Rifle.brojmetkova);
		// The second pull ejected the chambered round, leaving 29. The recoil message cycles once
		// more: the count drops to 28, a second round particle appears, and no shot sounds.
		Posalji("Telo", "recoilBut");
		Host.Run(1);
		Assert.Equal(28, Control_Rifle.brojmetkova);
		Assert.Equal(2, Koliko("particles Meci: 1"));
		Assert.False(Rekao(Opaljeno));
	}

	[Fact]
	public void ZaglavljenKlizacNakonPustenogPotezaNeRepetira()
	{
		Oruzje(2);
		Sarzer();
		Program.Command("drag repetir -40 0");
		Control.stuck = true;
		Host.Lines.Clear();
		Repetiraj();
		Assert.False(Rekao("sound Telo: repBack"));
	}

	[Fact]
	public void NaKocniciOkidacSamoKlikne()
	{
		Oruzje(2);
		Sarzer();
		Repetiraj();
		Pucaj();
		Assert.Equal(30, Control_Rifle.brojmetkova);
		Assert.True(Rekao("sound Telo: prazan"));
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void RafalDokSeDrziOkidac(int kocnica, bool opcijaRafal)
	{
		Oruzje(2);
		if (opcijaRafal) Posalji("Canvas", "rafalOnOff");
		Sarzer();
		Repetiraj();
		Kocnica(kocnica);
		Program.Command("hold okidac 0.5");
		// The count is read at release and must not change during the next second, so firing stops
		// on release. The range 24 to 27 allows three to six rounds in half a second.
		int nakonPustanja = Control_Rifle.brojmetkova;
		Host.Run(1);
		Assert.InRange(nakonPustanja, 24, 27);
		Assert.Equal(nakonPustanja, Control_Rifle.brojmetkova);
	}

	[Fact]
	public void ZadnjiMetakDajeDimIPonovnoRepetiranje()
	{
		Oruzje(1);
		Sarzer();
		Repetiraj();
		Kocnica(1);
		// Weapon 1 empties after 9 automatic shots. Emptying gives the smoke and sets the
		// first-pull flag again.
		Program.Command("hold okidac 3");
		Host.Run(1.5f);
		Assert.Equal(0, Control_Rifle.brojmetkova);
		Assert.True(Rekao("particles Smoke: 20"));
		Assert.True(Control_Rifle.firstRecoil);
		Assert.Equal(9, _gplay.ukupnometkova);
	}

	[Fact]
	public void OpcijaMunicijeCuvaBroj()
	{
		Oruzje(2);
		Posalji("Canvas", "ammoOnOff");
		Sarzer();
		Repetiraj();
		Kocnica(1);
		Program.Command("hold okidac 1");
		Assert.Equal(30, Control_Rifle.brojmetkova);
		Assert.True(_gplay.ukupnometkova > 5);
	}

	[Theory]
	[InlineData(2, "locked_auto-,auto_semi-,auto_locked+")]
	[InlineData(7, "locked_auto-,auto_semi-,semi_auto-,auto_locked+")]
	[InlineData(4, "semi_auto-,auto_semi+,semi_auto-")]
	public void KocnicaModeKruziKrozStanja(int oruzje, string stanja)
	{
		Oruzje(oruzje);
		foreach (string s in stanja.Split(','))
		{
			Host.Lines.Clear();
			Kocnica(1);
			// The trailing + or - gives the expected safety flag. Trimming it leaves the animation
			// name.
			Assert.True(Rekao("anim kocnica: " + s.TrimEnd('+', '-')));
			Assert.Equal(s.EndsWith("+"), Control_Rifle.kocnicaOn);
		}
	}

	[Fact]
	public void PlocicaM16PratiKocnicu()
	{
		Oruzje(2);
		Kocnica(1);
		Assert.True(Na<SpriteRenderer>("Plocica_dole").enabled);
		Assert.False(Na<SpriteRenderer>("Plocica_gore").enabled);
		Kocnica(2);
		Assert.False(Na<SpriteRenderer>("Plocica_dole").enabled);
		Assert.True(Na<SpriteRenderer>("Plocica_gore").enabled);
	}

	[Fact]
	public void KalasnjikovaKocnicaSePomiceSwipeom()
	{
		Oruzje(4);
		string[] potezi = { "0 -100", "0 -100", "0 100", "0 100" };
		string[] stanja = { "locked_auto", "auto_semi", "semi_auto", "auto_locked" };
		bool[] rafal = { true, false, true, false };
		for (int i = 0; i < potezi.Length; i++)
		{
			Program.Command("swipe kocnica " + potezi[i]);
			Assert.Equal("anim kocnica: " + stanja[i], Host.Lines.Last(l => l.StartsWith("anim kocnica")));
			Assert.Equal(rafal[i], Control_Rifle.rafalBo);
		}
		Assert.True(Control_Rifle.kocnicaOn);
	}

	[Fact]
	public void ZaglavljenaPuskaKlikneAPunjenjeJeOslobodi()
	{
		Oruzje(2);
		Sarzer();
		Repetiraj();
		Kocnica(2);
		Control_Rifle.stuck = true;
		Pucaj();
		Assert.False(Rekao(Opaljeno));
		// When jammed, the trigger animator slows to 0.1 instead of firing. The recoil message
		// clears the jam and chambers a round.
		Assert.Equal(0.1f, Na<Animator>("okidac").speed);
		Posalji("Telo", "recoilBut");
		Host.Run(1);
		Assert.False(Control_Rifle.stuck);
		Assert.Equal(29, Control_Rifle.brojmetkova);
		Pucaj();
		Assert.Equal(28, Control_Rifle.brojmetkova);
	}

	[Fact]
	public void UsporenoPucanje()
	{
		Posalji("Canvas", "slowmoOnOff");
		Oruzje(2);
		Sarzer();
		Assert.Equal(0.25f, Time.timeScale);
		Repetiraj();
		Kocnica(2);
		Pucaj();
		Assert.True(Rekao("sound Telo: pucanj (pitch 0.5)"));
		Assert.Equal(0.02f, Time.fixedDeltaTime);
	}

	[Theory]
	[InlineData(false, 1)]
	[InlineData(true, 0)]
	public void ReklamaNakonTriSarzera(bool kupljena, int reklama)
	{
		Pokreni(prije: () => { if (kupljena) PlayerPrefs.SetInt("kupljenaAplikacija", 1); });
		Oruzje(2);
		Posalji("Canvas", "ammoOnOff");
		Sarzer();
		Repetiraj();
		Kocnica(1);
		// Twelve seconds of firing with unlimited ammo come before the next magazine insertion.
		// That insertion logs one interstitial unless the purchase flag was set before start.
		Program.Command("hold okidac 12");
		Host.Lines.Clear();
		Sarzer();
		Assert.Equal(reklama, Koliko("activity ShowInterstitial"));
	}
}
