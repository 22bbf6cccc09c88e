/*
 * Each test starts inside weapon 6 with the log cleared. Firing needs the clip in, where clip_full
 * taps alternate between in with 100 rounds and out with 0, and the lock on, which spins the
 * barrels. The tests check bullets_vul.Bullets, the shot counter bulletfired, sound lines and
 * barrel positions.
 */
using UnityEngine;
using Xunit;

/// <summary>The minigun (clip_script_vul, lock_script_vul, trigger_script_vul, bullets_vul, vulcan_cyl).</summary>
public class MinigunTest : Igra
{
	public MinigunTest() { Oruzje(6); Host.Lines.Clear(); }

	[Fact]
	public void SpremnikBravaIOkidacPucaju750UMinuti()
	{
		Tap("clip_full");
		Assert.Equal(100, bullets_vul.Bullets);
		Assert.NotNull(GameObject.Find("redenik"));
		Tap("lock");
		Program.Command("hold trigger 1");
		Host.Frame();
		// At 750 a minute, 12.5 rounds a second, one held second plus a frame fires about 11 to
		// 14, leaving 89 down to 86.
		Assert.InRange(bullets_vul.Bullets, 86, 89);
		Assert.Equal(100 - bullets_vul.Bullets, trigger_script_vul.bulletfired);
		Assert.Equal(trigger_script_vul.bulletfired, _gplay.ukupnometkova);
		Assert.Contains("count: " + bullets_vul.Bullets + "/100", Host.Texts());
		Assert.Equal(trigger_script_vul.bulletfired, Koliko("sound trigger: pucanj"));
		Tap("clip_full");
		Assert.Equal(0, bullets_vul.Bullets);
		Assert.Null(GameObject.Find("redenik"));
	}

	[Fact]
	public void BravaZavrtiCijeviPaIhUspori()
	{
		Tap("lock");
		Assert.True(lock_script_vul.lock_auto);
		int prije = vulcan_cyl.pozicija;
		Host.Run(1.2f);
		Assert.InRange(vulcan_cyl.pozicija - prije, 9, 11);
		prije = vulcan_cyl.pozicija;
		Tap("lock");
		Host.Run(1);
		Assert.False(lock_script_vul.lock_auto);
		// Switched off, the barrels turn exactly four more positions and settle at rotateFloat
		// 0.04.
		Assert.Equal(4, vulcan_cyl.pozicija - prije);
		Assert.Equal(0.04f, vulcan_cyl.rotateFloat);
	}

	[Fact]
	public void BezBraveIliSpremnikaOkidacKlikne()
	{
		Program.Command("hold trigger 0.5");
		Tap("clip_full");
		Program.Command("hold trigger 0.5");
		Tap("lock");
		Tap("clip_full");
		Program.Command("hold trigger 0.5");
		// Three empty clicks: neither clip nor lock, clip without lock, then lock with the clip
		// taken out again.
		Assert.Equal(3, Koliko("sound trigger: prazan"));
		Assert.Equal(0, trigger_script_vul.bulletfired);
	}

	[Fact]
	public void PonovnimUlaskomCijeviStoje()
	{
		Tap("lock");
		Program.Command("key Escape");
		Host.Run(1);
		// Re-entering the weapon has the lock off again, so the trigger clicks empty until lock is
		// tapped.
		Tap("SwipeArea", 1);
		Tap("clip_full");
		Program.Command("hold trigger 0.5");
		Assert.Equal(100, bullets_vul.Bullets);
		Assert.True(Rekao("sound trigger: prazan"));
		Tap("lock");
		Program.Command("hold trigger 0.5");
		Assert.True(bullets_vul.Bullets < 100);
	}

	[Fact]
	public void ReklamaNakonTristoHitaca()
	{
		Tap("clip_full");
		// With 300 shots counted, the next clip tap shows an interstitial and resets bulletfired.
		trigger_script_vul.bulletfired = 300;
		Tap("clip_full");
		Assert.Equal(1, Koliko("activity ShowInterstitial"));
		Assert.Equal(0, trigger_script_vul.bulletfired);
	}

	[Fact]
	public void UsporenoSpremnik()
	{
		Posalji("Canvas", "slowmoOnOff");
		Tap("clip_full");
		Host.Run(0.5f);
		Assert.Equal(0.25f, Time.timeScale);
		Assert.True(Rekao("sound clip_full: clip_in (pitch 0.5)"));
	}
}
