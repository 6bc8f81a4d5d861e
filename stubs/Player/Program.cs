// Stand-in for the Unity player: the command line. `dotnet run --project stubs/Player [-- --port N --data DIR --startup SCREEN]`
// boots the game against the server stand-in and reads the user's input from standard input, one a line.
using System;
using System.IO;

namespace PlayerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 0;
			string data = null, startup = null;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				if (args[i] == "--data") data = args[i + 1];
				if (args[i] == "--startup") startup = args[i + 1];
			}
			if (data == null)
			{
				string res = UnityEngine.StandIn.Engine.ResourcesRoot;
				data = Path.Combine(res == null ? "." : Path.GetDirectoryName(res), ".run");
			}
			Directory.CreateDirectory(data);
			GameServerStandIn.GameServer server = new GameServerStandIn.GameServer { StateFile = Path.Combine(data, "server-state.json") };
			server.Start(port);
			Host host = new Host(data, port, server) { StartUp = startup };
			Console.WriteLine("server " + host.Server.BaseUrl + ", data " + UnityEngine.StandIn.Engine.DataRoot);
			host.Boot();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				if (!host.Do(line)) break;
			}
			host.Server.Stop();
			return 0;
		}
	}
}
