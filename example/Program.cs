// The start: `dotnet run --project example -- <Hero>` starts a new game as Demian, Priscilla or Sue, or
// goes on with the save with "Continue". The save is the file GAME_SAVE names, or save.json here.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string hero = args.Length > 0 ? args[0] : "Continue";
		if (hero != "Demian" && hero != "Priscilla" && hero != "Sue" && hero != "Continue")
		{
			Console.WriteLine("usage: dotnet run --project example -- Demian|Priscilla|Sue|Continue");
			return 2;
		}
		// The device's language, as Unity reports it.
		Application.systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English;
		Host host = new Host(Console.Out);
		host.Start(hero, Environment.GetEnvironmentVariable("GAME_SAVE") ?? "save.json");
		string line;
		while (!host.mEnded && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			host.Execute(line);
		}
		return 0;
	}
}
