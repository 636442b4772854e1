// The start: plays the engine player's part for the game's scripts. Options:
//   --data DIR          the device's data folder (Application.persistentDataPath), ./player-data by default
//   --server-data DIR   the data folder of the server stand-in started here
//   --server URL        use the game's server at URL instead of starting the stand-in
//   --device NAME       iphone (default), iphone5, ipad or android
//   --store STATE       ready (default) or not-ready: whether the device's store has loaded
// Then it reads commands from standard input; "help" lists them.
using System;

static class Program
{
	static int Main(string[] args)
	{
		GameHost.Options options = new GameHost.Options();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--data": options.dataFolder = args[i + 1]; break;
				case "--server-data": options.serverDataFolder = args[i + 1]; break;
				case "--server": options.serverUrl = args[i + 1]; break;
				case "--device": options.device = args[i + 1]; break;
				case "--store": options.storeReady = args[i + 1] != "not-ready"; break;
				default:
					Console.Error.WriteLine("unknown option " + args[i]);
					return 2;
			}
		}
		using GameHost host = new GameHost(options, Console.WriteLine);
		host.Launch();
		string line;
		while (!host.HasQuit && (line = Console.ReadLine()) != null)
			host.Execute(line);
		return 0;
	}
}
