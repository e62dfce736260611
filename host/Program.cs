// The console program: starts the game on DATA_DIR (default ./save) and runs the commands typed on
// stdin, one a line (see README). At the end of input it quits as `quit` does.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		GameHost host = new GameHost(args.Length > 0 ? args[0] : "save");
		string line;
		while (!host.Ended && (line = Console.ReadLine()) != null)
		{
			foreach (string output in host.Execute(line))
			{
				Console.WriteLine(output);
			}
		}
		host.Quit();
		Console.Error.WriteLine(host.Exceptions + " script exceptions");
		return 0;
	}
}
