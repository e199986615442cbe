// The host example: starts the stand-in server (unless --server names one), builds the game's
// scene, runs frames in real time and reads one command a line from standard input.
// Usage: dotnet run --project host [-- --server URL] [--prefs FILE]
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string server = null, prefs = "playerprefs.txt";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--server") server = args[i + 1];
            else if (args[i] == "--prefs") prefs = args[i + 1];
        }
        PlayerPrefs.Open(prefs);
        Debug.log = new StreamWriter(prefs + ".log") { AutoFlush = true };
        if (server == null)
        {
            var standIn = new StandIn.Server("users.json", Config.authenticationDataStorage, Config.gameKeyDataStorage);
            standIn.Start(8090);
            server = standIn.Url;
        }
        Scene.Build(server);

        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var driver = new Driver(Console.Out, true);
        driver.Frame();
        while (!lines.IsCompleted)
        {
            if (!lines.TryTake(out var command)) driver.Frame();
            else if (!driver.Execute(command)) break;
        }
        NetworkForntEnd._NetworkForntEnd.GameInstance?.Disconnect();
    }
}
