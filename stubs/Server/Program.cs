// Stand-in server program: runs the data-storage API and the Photon relay on one port.
// Usage: dotnet run --project stubs/Server -- [--port 8090] [--users users.json]
using System;
using System.Threading;

namespace StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 8090;
            string users = "users.json";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--users") users = args[i + 1];
            }
            var server = new Server(users);
            server.Start(port);
            Console.WriteLine("stand-in server at " + server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
