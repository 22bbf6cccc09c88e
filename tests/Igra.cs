using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The game's state is static and shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does: the game's statics as at launch, an empty scene
/// with fresh PlayerPrefs, Scena's scene and prefabs, 1.5 s of frames. It ends with no script
/// exception.
/// </summary>
public abstract class Igra : IDisposable
{
	static readonly List<(FieldInfo polje, object vrijednost)> pocetno = Snimi();
	protected readonly string podaci = Path.Combine(Path.GetTempPath(), "igra-" + Guid.NewGuid().ToString("N"));

	protected Igra() { Pokreni(); }

	/// <summary>Starts the game afresh in the same data folder; prije runs before the scene is built.</summary>
	protected void Pokreni(string bannerUrl = "", Action prije = null, int sirina = 1920, int visina = 1080)
	{
		foreach (var (polje, vrijednost) in pocetno) polje.SetValue(null, vrijednost);
		Host.Out = null;
		Host.Reset(podaci, sirina, visina);
		prije?.Invoke();
		Scena.Build(bannerUrl);
		Host.Run(1.5f);
	}

	static List<(FieldInfo, object)> Snimi()
	{
		var l = new List<(FieldInfo, object)>();
		foreach (Type t in typeof(_gameControl).Assembly.GetTypes())
		{
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) l.Add((f, f.GetValue(null)));
		}
		return l;
	}

	public virtual void Dispose()
	{
		Assert.Empty(Host.Errors);
		if (Directory.Exists(podaci)) Directory.Delete(podaci, true);
	}

	protected static int Koliko(string redak) => Host.Lines.Count(l => l == redak);
	protected static bool Rekao(string redak) => Host.Lines.Contains(redak);
	protected static T Na<T>(string ime) => GameObject.Find(ime).GetComponent<T>();
	protected static void Tap(string ime, float cekaj = 0.5f) { Program.Command("tap " + ime); Host.Run(cekaj); }
	protected static void Posalji(string ime, string metoda) => Program.Command("send " + ime + " " + metoda);

	/// <summary>From the main menu through the carousel into the weapon at this position.</summary>
	protected static void Oruzje(int pozicija)
	{
		Host.Tap("HandGunsButtOn");
		Host.Run(1);
		swipeX.pozicija = pozicija;
		Host.Tap("SwipeArea");
		Host.Run(1);
	}
}
