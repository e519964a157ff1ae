using System;

/// <summary>
/// The start: a console host that does the engine's part. It builds the scenes, runs frames and
/// turns typed commands (one a line, from standard input) into touches, taps and contacts.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = null;
		int seed = Environment.TickCount;
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--seed") seed = int.Parse(args[++i]);
		}
		var host = new Host(seed, prefs);
		Console.Write(host.Start());
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null) {
			Console.Write(host.Run(line));
		}
	}
}
