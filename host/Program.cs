// Console host: `[SCENE] [--save DIR]` (or env GAME_SAVE_DIR; default ./saves), then one command a line on stdin.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = "Preloader", save = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
			else scene = args[i];
		}
		try { Shell.Boot(scene, string.IsNullOrEmpty(save) ? "saves" : save); }
		catch (ArgumentException e) { Console.WriteLine(e.Message); return 1; }
		// Piped input is echoed so the transcript shows each command before its output.
		bool echo = Console.IsInputRedirected;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (echo) Console.WriteLine("> " + line);
			if (!Shell.Execute(line)) return 0;
		}
		// The end of the input ends the host as quit does.
		Shell.Execute("quit");
		return 0;
	}
}
