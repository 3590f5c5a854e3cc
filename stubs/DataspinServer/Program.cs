// Stand-in for the game's backend server, run on its own: dotnet run --project stubs/DataspinServer -- [port]
// (default 5080). Serves until killed, until a line "quit" is read, or until standard input closes
// (when standard input is /dev/null, as for a background job, it serves until killed).
using System;
using System.IO;
using System.Threading;

namespace DataspinServer;
public static class Program
{
    public static int Main(string[] args)
    {
        int port = 5080;
        if (args.Length > 0 && !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: DataspinServer [port]");
            return 2;
        }
        var server = Server.Start(port);
        Console.WriteLine("Dataspin stand-in server on " + server.Url);
        bool devNull = false;
        try { devNull = new FileInfo("/proc/self/fd/0").LinkTarget == "/dev/null"; } catch (Exception) { }
        if (devNull) Thread.Sleep(Timeout.Infinite);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") { }
        server.Stop();
        return 0;
    }
}
