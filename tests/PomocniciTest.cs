/*
 * Checks the display helpers through the scene: diagnostic labels, camera sizing per resolution,
 * parts turning toward their target angles, rifle draw order and shake, mirrored effects, a stuck
 * casing, the music mute and the pistol selector's wrap-around. Each test sends input commands and
 * runs timed frames, then inspects transforms, renderers or logged lines.
 */
using UnityEngine;
using Xunit;

/// <summary>The display helpers.</summary>
public class PomocniciTest : Igra
{
	[Fact]
	public void OznakeFpsIProvjere()
	{
		Assert.Contains("label: isbought je False", Host.Texts());
		Assert.Contains("label: kupljenaApp je False", Host.Texts());
		Assert.Contains("label: 16.7 ms (60 fps)", Host.Texts());
	}

	[Theory]
	[InlineData(1920, 1080, 5, 93)]
	[InlineData(1920, 1200, 6, 98)]
	[InlineData(1024, 768, 7, 110)]
	public void KameraPremaOmjeruEkrana(int sirina, int visina, float velicina, float vidnoPolje)
	{
		// For the 1920x1080 row, the main camera gets size 5 and a weapon field of view of 93. The
		// pixel camera size is half the height in hundreds of pixels, so 1080 / 100 / 2 = 5.4.
		Pokreni(sirina: sirina, visina: visina);
		Assert.Equal(velicina, Camera.main.orthographicSize);
		Assert.Equal(visina / 100f / 2, Na<Camera>("PixelCamera").orthographicSize);
		Oruzje(6);
		Assert.Equal(vidnoPolje, Camera.main.fieldOfView);
		// The size is overwritten before leaving the weapon. Entering another weapon must then
		// restore the ratio-based size instead of keeping 1.
		Camera.main.orthographicSize = 1;
		Program.Command("key Escape");
		Host.Run(1);
		Oruzje(2);
		Assert.Equal(velicina, Camera.main.orthographicSize);
	}

	[Fact]
	public void DijeloviSePriblizavajuSvomKutu()
	{
		Program.Command("tap HandGunsButtOn");
		Host.Run(1);
		// The child named 4 should settle at three elevenths of a turn about x. Only the
		// quaternion's x component is compared, to three decimals.
		Assert.Equal(Quaternion.AngleAxis(360f * 3 / 11, Vector3.right).x, GameObject.Find("4").transform.rotation.x, 3);
		Oruzje(6);
		Assert.Equal(Quaternion.AngleAxis(30, Vector3.right).x, Na<Transform>("kuciste").rotation.x, 3);
		Program.Command("tap lock");
		Host.Run(0.55f);
		Program.Command("tap lock");
		Host.Run(3);
		// The barrel target is 60 degrees per cylinder position, checked after three seconds so
		// the turn has settled.
		Assert.Equal(Quaternion.AngleAxis(vulcan_cyl.pozicija * 60, Vector3.right).x, Na<Transform>("cevi").rotation.x, 2);
	}

	[Fact]
	public void PuskaCrtaRedomITreseSe()
	{
		Oruzje(2);
		Assert.Equal(2, Na<SpriteRenderer>("Telo").sortingOrder);
		Program.Command("tap dugme");
		Host.Run(0.35f);
		Assert.True(Na<Transform>("2(Clone)").rotation.z < -0.001f);
		Host.Run(1);
		Assert.Equal(0, Na<Transform>("2(Clone)").rotation.z, 2);
	}

	[Fact]
	public void PlamenIAhuraZrcaljeni()
	{
		Posalji("Canvas", "mirrorOnOff");
		Oruzje(11);
		Program.Command("tap okidac");
		Host.Run(1);
		Assert.Equal(-1, Na<Transform>("fire(Clone)").localScale.x);
		Assert.Equal(-1, Na<Transform>("caura(Clone)").localScale.x);
	}

	[Fact]
	public void AhuraZaglaviDokTrajeZastoj()
	{
		Oruzje(11);
		Control.stuck = true;
		Program.Command("tap repetir");
		Program.Command("tap repetir");
		Host.Run(1);
		Assert.True(Rekao("anim caura(Clone): Stuck"));
		Control.stuck = false;
		Host.Frame();
		Host.Frame();
		Assert.Null(GameObject.Find("caura(Clone)"));
	}

	[Fact]
	public void GlazbaSeGasiIPali()
	{
		Tap("HandGunsButtOn", 1);
		Program.Command("tap SndOnOff");
		Assert.True(Na<AudioSource>("menuMusic").mute);
		Tap("SwipeArea", 1);
		Program.Command("key Escape");
		Host.Run(1);
		Program.Command("tap SndOnOff");
		Assert.False(Na<AudioSource>("menuMusic").mute);
	}

	[Fact]
	public void IzbornikPistoljaKruzi()
	{
		// Plus from 11 wraps to 1, and minus from 1 wraps back to 11.
		_gameControl.gunNum = 11;
		Posalji("_gameControl", "gunPlus");
		Assert.Equal(1, _gameControl.gunNum);
		Posalji("_gameControl", "gunMinus");
		Assert.Equal(11, _gameControl.gunNum);
	}
}
