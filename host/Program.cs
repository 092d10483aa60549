// The start: builds scene 0, then runs one frame after each command read from standard input.
// Usage: dotnet run --project host [-- SCENE]   (SCENE: the scene the first one goes on to)
using System;

static class Program
{
	static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : null, "playerprefs.txt");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try { Host.Run(line); }
			catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
		}
	}
}
