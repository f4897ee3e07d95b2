// Stand-in for the game's ranking server, run on its own: serves on 127.0.0.1 at the given port until Enter.
// Usage: dotnet run --project stubs/RankingServer -- <port> [best score]
using System;

int port = int.Parse(args[0]);
using (var server = new RankingServer(port, args.Length > 1 ? long.Parse(args[1]) : 0))
{
    Console.WriteLine("Ranking stand-in on http://127.0.0.1:" + port + "/ (Enter stops it)");
    Console.ReadLine();
}
