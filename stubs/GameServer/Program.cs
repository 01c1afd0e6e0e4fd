// Stand-in for the game's PHP server (see GameServer.cs): `dotnet run --project stubs/GameServer -- PORT [WEBROOT]`.
// On its console, `set USER_ID FIELD VALUE` sets one field of an account's UserData (as the tests set server state),
// `give USER_ID ITEM_ID NUM` adds items or money (as the GM panel does), `mail USER_ID YOUJIAN_ID` sends a mail from a
// YoujianInfo row, `daily USER_ID FIELD VALUE` sets a DailyData counter.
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
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 4 && w[0] == "set") Console.WriteLine(server.set_user(int.Parse(w[1]), w[2], w[3]));
			if (w.Length == 3 && w[0] == "mail") Console.WriteLine(server.console_mail(int.Parse(w[1]), int.Parse(w[2])));
			if (w.Length == 4 && w[0] == "daily") Console.WriteLine(server.console_daily(int.Parse(w[1]), w[2], w[3]));
			if (w.Length == 4 && w[0] == "give") Console.WriteLine(server.give_item(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3])));
		}
		quit.WaitOne();
		server.stop();
	}
}
