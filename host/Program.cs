using System;
using UnityEngine;

/// <summary>
/// The start: plays the Unity player's part. Registers the scenes, loads splash and runs the
/// commands read from standard input at 50 frames a second of game time.
/// Options: --sd (a 480x800 device), --lang &lt;SystemLanguage&gt;, --prefs &lt;file&gt;.
/// </summary>
public static class Program {

	public static int Main(string[] args) {
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--sd") {
				Scenes.HD = false;
			} else if (args[i] == "--lang" && i + 1 < args.Length) {
				StandIn.Language = (SystemLanguage) Enum.Parse(typeof(SystemLanguage), args[++i], true);
			} else if (args[i] == "--prefs" && i + 1 < args.Length) {
				StandIn.PrefsFile = args[++i];
			} else {
				Console.Error.WriteLine("usage: host [--sd] [--lang <SystemLanguage>] [--prefs <file>]");
				return 2;
			}
		}
		Scenes.Register();
		StandIn.LoadScene("splash");
		string line;
		while ((line = Console.ReadLine()) != null) {
			StandIn.Print("> " + line);
			try {
				if (!Commands.Execute(line)) {
					break;
				}
			} catch (ArgumentException e) {
				StandIn.Print("[host] " + e.Message);
			}
		}
		return 0;
	}
}
