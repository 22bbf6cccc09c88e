/*
 * Each test starts inside weapon 11 with the log cleared, so counts cover only its own taps, and
 * checks the round count in Kontroler.brojmetkova and the objects and animation lines the taps
 * leave.
 */
using UnityEngine;
using Xunit;

/// <summary>The bolt gun (Kontroler).</summary>
public class KontrolerTest : Igra
{
	public KontrolerTest() { Oruzje(11); Host.Lines.Clear(); }

	[Fact]
	public void ZatvaracOkidacIKocnica()
	{
		// The first repetir tap spawns a round and the second a case; only after both does the
		// trigger fire, taking the count from 1038 to 1037.
		Tap("repetir");
		Assert.NotNull(GameObject.Find("metak(Clone)"));
		Assert.Equal(1038, Kontroler.brojmetkova);
		Tap("repetir");
		Assert.NotNull(GameObject.Find("caura(Clone)"));
		Tap("backTrig");
		Assert.True(Rekao("anim backTrig: backtrigerStop"));
		Tap("okidac");
		Assert.Equal(1037, Kontroler.brojmetkova);
		Assert.NotNull(GameObject.Find("fire(Clone)"));
		Assert.True(Rekao("anim Telo: shake"));
		Tap("kocnica");
		Tap("kocnica");
		Assert.Equal(2, Koliko("sound caura(Clone): caura"));
		Assert.True(Rekao("anim kocnica: kocnica") && Rekao("anim kocnica: kocnicaOff"));
	}

	[Fact]
	public void OtvorenZatvaracNePuca()
	{
		Tap("repetir");
		Tap("okidac");
		Assert.Equal(1038, Kontroler.brojmetkova);
		Assert.False(Rekao("anim Telo: shake"));
	}

	[Fact]
	public void PrazanNePuca()
	{
		Kontroler.brojmetkova = 0;
		Tap("okidac");
		Assert.Null(GameObject.Find("fire(Clone)"));
		Assert.False(Rekao("anim Telo: shake"));
		Assert.False(Na<SpriteRenderer>("metakCev").enabled);
	}
}
