/*
 * Serves banners from a fresh temporary folder through a file: URL passed to Pokreni, with Posluzi
 * writing the link text and one PNG header per width there. The tests check the copies saved as
 * ComN.png in the data folder, the Last and maxNu keys, the shown banner and its texture width.
 * Dispose runs the base check first, then deletes the folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The in-house banners (_banner, _bannerURL) from a folder on this machine.</summary>
public class BanerTest : Igra
{
	readonly string posluzitelj = Path.Combine(Path.GetTempPath(), "baner-" + Guid.NewGuid().ToString("N"));
	string Url => "file:" + posluzitelj;
	string Tekst => Path.Combine(posluzitelj, "com.example.guns.728x90.google.txt");
	GameObject Baner => Na<_banner>("_banner").banners[0];
	Texture Slika => Na<_banner>("_banner").UrlMat.mainTexture;
	bool Spremljena(int n) => File.Exists(Path.Combine(podaci, "Com" + n + ".png"));

	/// <summary>The link and, for each width, a PNG header of that width.</summary>
	void Posluzi(string link, params int[] sirine)
	{
		Directory.CreateDirectory(posluzitelj);
		File.WriteAllText(Tekst, link);
		for (int i = 0; i < sirine.Length; i++)
		{
			// Only the PNG signature and the big-endian IHDR width and height are filled: 728
			// (0x02D8) puts 2 in byte 18 and 216 in byte 19.
			byte[] png = new byte[24];
			new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }.CopyTo(png, 0);
			png[18] = (byte)(sirine[i] >> 8);
			png[19] = (byte)sirine[i];
			png[23] = 90;
			File.WriteAllBytes(Path.Combine(posluzitelj, "com.example.guns.728x90.google_" + (i + 1) + ".png"), png);
		}
	}

	public override void Dispose()
	{
		base.Dispose();
		if (Directory.Exists(posluzitelj)) Directory.Delete(posluzitelj, true);
	}

	[Fact]
	public void PrvoPokretanjeDanaSkidaSlikePaIhVrti()
	{
		Posluzi("http://127.0.0.1/link", 728, 320);
		Pokreni(Url);
		Assert.True(Spremljena(1) && Spremljena(2) && !Spremljena(3));
		Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("Last"));
		Assert.Equal(2, PlayerPrefs.GetInt("maxNu"));
		Assert.True(Baner.activeSelf);
		Assert.Equal(728, Slika.width);
		// The first image still shows after these three seconds. One more second switches to the
		// second image, and the old texture then equals null, since Object's == counts a destroyed
		// object as null.
		Host.Run(3);
		Texture prva = Slika;
		Assert.Equal(728, prva.width);
		Host.Run(1);
		Assert.Equal(320, Slika.width);
		Assert.True(prva == null);
		Program.Command("send banner openHere");
		Assert.True(Rekao("url http://127.0.0.1/link"));
	}

	[Fact]
	public void DrugoPokretanjeIstogDanaSamoVrti()
	{
		Posluzi("http://127.0.0.1/link", 728);
		Pokreni(Url);
		// Saving puts PlayerPrefs in the data folder, so the second start reads today's Last and
		// shows the saved copy, with the served folder already gone.
		PlayerPrefs.Save();
		Directory.Delete(posluzitelj, true);
		Pokreni(Url);
		Assert.True(Rekao("warning IS UPDATED"));
		Assert.True(Baner.activeSelf && Spremljena(1));
		Assert.Equal(728, Slika.width);
	}

	[Fact]
	public void OdgovorDeleteBriseSpremljeneSlike()
	{
		Posluzi("http://127.0.0.1/link", 728);
		Pokreni(Url);
		File.WriteAllText(Tekst, "DELETE");
		// Clearing Last before the scene is built makes the day differ, so the text is fetched
		// again and its DELETE answer removes the saved image.
		Pokreni(Url, () => PlayerPrefs.SetInt("Last", 0));
		Assert.False(Spremljena(1));
		Assert.False(Baner.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("maxNu"));
	}

	[Fact]
	public void BezTekstaBaneriOstajuSkriveni()
	{
		Pokreni(Url);
		Assert.True(Rekao("warning NO TXT FILE FOUND :" + Url + "/com.example.guns.728x90.google.txt"));
		Assert.False(Baner.activeSelf || Spremljena(1));
	}
}
