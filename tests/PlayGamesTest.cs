/*
 * Tests the sign-in button and score reporting. One test sends the same toggle message twice and
 * checks that the button label flips both ways. The other fires one shot and leaves the weapon
 * with Escape. It then checks that the total is stored, reported, shown on the leaderboard and
 * read back after Pokreni.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Play Games (_gplay on the sign-in stand-in).</summary>
public class PlayGamesTest : Igra
{
	[Fact]
	public void GumbPrijavljujeIOdjavljuje()
	{
		Text natpis = GameObject.Find("btn_GPlogin").transform.GetChild(0).GetComponent<Text>();
		// The button starts signed in, so the first toggle signs out. The expected label puts the
		// current OS user name after a space-padded line break.
		Assert.Equal("SIGN OUT \n " + Environment.UserName, natpis.text);
		Posalji("_gplay", "gps_login_logoff");
		Assert.Equal("SIGN IN", natpis.text);
		Posalji("_gplay", "gps_login_logoff");
		Assert.Equal("SIGN OUT \n " + Environment.UserName, natpis.text);
	}

	[Fact]
	public void HiciSeSpremajuIJavljajuPriIzlaskuIzOruzja()
	{
		Oruzje(6);
		Program.Command("tap clip_full");
		Program.Command("tap lock");
		Host.Run(0.5f);
		Program.Command("hold trigger 0.05");
		Program.Command("key Escape");
		Assert.Equal(1, PlayerPrefs.GetInt("ukupnometkova"));
		Assert.True(Rekao("playgames score YOUR_LEADERBOARD_ID: 1"));
		Posalji("_gplay", "showleaderboard");
		Assert.True(Rekao("playgames leaderboard YOUR_LEADERBOARD_ID: best 1 by " + Environment.UserName));
		Pokreni();
		Assert.Equal(1, _gplay.ukupnometkova);
	}
}
