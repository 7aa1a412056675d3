// Stand-in for the game's server, started by hand: dotnet run --project stubs/GameServer -- PORT [WORLD-FILE]
// It listens on 127.0.0.1:PORT until it is stopped (Ctrl+C or SIGTERM). The client reaches it through the setting
// GAME_SERVER=http://127.0.0.1:PORT/ (see stubs/UnityEngine/Www.cs).
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer PORT [WORLD-FILE]");
                return 2;
            }
            var stop = new ManualResetEventSlim();
            Action<PosixSignalContext> onSignal = context => { context.Cancel = true; stop.Set(); };
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal))
            using (Server server = Server.Start(port, args.Length > 1 ? args[1] : null))
            {
                Console.WriteLine("game server stand-in on " + server.Address + " (GAME_SERVER=" + server.Address + ")");
                stop.Wait();
                Console.WriteLine("game server stand-in stopped");
            }
            return 0;
        }
    }
}
