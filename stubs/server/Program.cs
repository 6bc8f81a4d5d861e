// Stand-in for the game's server: command-line start. `dotnet run --project stubs/server -- --port N`
// (or env GAME_SERVER_PORT); default port 8090. Serves on 127.0.0.1 until Ctrl+C (or SIGTERM).
using System;
using System.Threading;

namespace GameServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = GameServer.DefaultPort;
			string env = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (!string.IsNullOrEmpty(env)) port = int.Parse(env);
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
			GameServer server = new GameServer();
			server.Start(port);
			Console.WriteLine("game server stand-in listening on " + server.BaseUrl);
			ManualResetEvent done = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
			done.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
