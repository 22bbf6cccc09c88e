// The start: dotnet run --project example [-- WIDTHxHEIGHT]. Builds the scene (Scena), then reads the
// player's input as commands, one a line, and prints what the engine stand-in prints.
// Time runs with the clock. On leaving, PlayerPrefs are saved, as Unity does when the app closes.
// Settings: PERSISTENT_DATA_PATH (where PlayerPrefs and the banner images are kept) and BANNER_URL
// (the banner server or folder, e.g. file:/tmp/banners or http://127.0.0.1:8000; empty by default).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int[] size = (args.Length > 0 ? args[0] : "1920x1080").Split('x').Select(int.Parse).ToArray();
		string data = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "gun-simulator");
		Host.Reset(data, size[0], size[1]);
		Host.realTime = true;
		Scena.Build(Environment.GetEnvironmentVariable("BANNER_URL") ?? "");
		Host.Run(1.5f);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) Command(line);
		PlayerPrefs.Save();
	}

	/// <summary>The scene's UI buttons: the methods that `send` may call on each object.</summary>
	static readonly Dictionary<string, string> gumbi = new()
	{
		["Canvas"] = "settingsOn settingsOff info mGamesBooTRUE mGamesBooFALSE back CallIN slowmoOnOff ammoOnOff flashOnOff vibrateOnOff rafalOnOff camOnOff mirrorOnOff",
		["_gameControl"] = "ExitGame RemoveExitPanel OpisOn OpisOff gunPlus gunMinus",
		["Telo"] = "kocnicaMode recoilBut OkidacGui okidacStopGui dugmePre",
		["_gplay"] = "gps_login_logoff showleaderboard",
		["banner"] = "openHere",
	};

	/// <summary>tap NAME, hold NAME SECONDS, drag NAME DX DY, swipe NAME DX DY, key KEYCODE,
	/// send NAME METHOD (a UI button), wait SECONDS, text, quit. Names may hold spaces ("Metak 17(Clone)").</summary>
	public static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		int after = w[0] == "hold" || w[0] == "send" ? 1 : w[0] == "drag" || w[0] == "swipe" ? 2 : 0;
		string name = string.Join(" ", w.Skip(1).Take(w.Length - 1 - after));
		float Num(int fromEnd) => float.Parse(w[w.Length - fromEnd], CultureInfo.InvariantCulture);
		bool found = true;
		try
		{
			switch (w[0])
			{
				case "tap": found = Host.Tap(name); break;
				case "drag": found = Host.Drag(name, Num(2), Num(1), 12); break;
				case "swipe": found = Host.Drag(name, Num(2), Num(1), 2); break;
				case "hold":
					float seconds = Num(1);
					Vector2? p = Host.ScreenPoint(name);
					if (found = p != null)
					{
						Host.Press(p.Value);
						Host.Run(seconds);
						Host.Release();
					}
					break;
				case "send":
					GameObject g = GameObject.Find(name);
					if (!(gumbi.TryGetValue(name, out string metode) && metode.Split(' ').Contains(w[^1])))
						Console.WriteLine("no button " + w[^1]);
					else if (found = g != null)
					{
						g.SendMessage(w[^1]);
						Host.Frame();
					}
					break;
				case "key": Host.Key(Enum.Parse<KeyCode>(w[1], true)); break;
				case "wait": Host.Run(Num(1)); break;
				case "text": Host.Texts().ForEach(Console.WriteLine); break;
				case "quit": Host.quit = true; break;
				default: throw new FormatException();
			}
			if (!found) Console.WriteLine("no object " + name);
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			Console.WriteLine("unknown command: " + line);
		}
	}
}
