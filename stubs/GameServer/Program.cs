// Stand-in for the game's PHP server (see GameServer.cs): `dotnet run --project stubs/GameServer -- PORT [WEBROOT]`.
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 0;
		GameServer server = new GameServer(port, args.Length > 1 ? args[1] : null).start();
		Console.WriteLine("GameServer on " + server.url + " serving " + server.webroot);
		ManualResetEvent quit = new ManualResetEvent(false);
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
		AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
		quit.WaitOne();
		server.stop();
	}
}
