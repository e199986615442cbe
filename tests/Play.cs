// Test helper: the host's own scene and commands with a fixed clock, against a stand-in server of
// the test's own on a free port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public readonly StandIn.Server Server;
    readonly StringWriter output = new StringWriter();
    readonly Driver driver;
    readonly bool ownServer;

    public Play(StandIn.Server server = null)
    {
        FB.Logout();
        Unibiller.AnswerPaid(false);
        ownServer = server == null;
        Server = server ?? StartServer();
        PlayerPrefs.Open(null);
        Debug.errors.Clear();
        driver = new Driver(output, false);
        Restart();
    }

    public static StandIn.Server StartServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new StandIn.Server(Path.GetTempFileName() + ".json", Config.authenticationDataStorage, Config.gameKeyDataStorage);
        server.Start(port);
        return server;
    }

    /// <summary>Runs host commands; returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (var line in lines) driver.Execute(line);
        return output.ToString();
    }

    public string Screen() => driver.Screen();

    public static GameObject Find(string name) => System.Linq.Enumerable.First(Engine.ActiveObjects, g => g.name == name);

    /// <summary>A data-storage call made straight to the server, for a test's own setup.</summary>
    public string Api(string name, string query)
    {
        var form = System.Web.HttpUtility.ParseQueryString(query);
        form["APP_key"] = Config.authenticationDataStorage;
        form["gameKEY"] = Config.gameKeyDataStorage;
        return Server.Storage.Handle(name, form);
    }

    /// <summary>An account made straight on the server, with the email name@example.com.</summary>
    public void SignUp(string name, string password = "secret") =>
        Api("signup", "username=" + name + "&password=" + password + "&email=" + name + "@example.com");

    public StandIn.User User(string name) => System.Linq.Enumerable.Single(Server.Storage.Users, u => u.username == name);

    /// <summary>The open popup's message, or null.</summary>
    public static string Popup() => UIPopup.Popup.active ? UIPopup.Popup._Message : null;

    /// <summary>Saves an account as a logged-in player would have it, then starts the scene again.</summary>
    public void Restart(string name = null)
    {
        if (name != null)
        {
            var answer = Api("login", "username=" + name + "&password=secret").Split(',');
            PlayerPrefs.SetString("id", answer[0]);
            PlayerPrefs.SetString("username", name);
            PlayerPrefs.SetInt("money", int.Parse(answer[1]));
            PlayerPrefs.SetInt("score", int.Parse(answer[2]));
            PlayerPrefs.SetInt("login", 1);
        }
        // A new play session: the game's statics as they start, then the scene.
        NetworkForntEnd._NetworkForntEnd?.GameInstance?.Disconnect();
        Config._LeaderBoard.Clear();
        Config._Friends.Clear();
        Config._FriendsRequest = null;
        Config._GameMode = GameMode.SinglePlayer;
        Config._GameTrun = 1;
        Scene.Build(Server.Url);
        driver.Frame();
    }

    /// <summary>Signs up from the main window through the registration form.</summary>
    public void Register(string name, string password = "secret", string email = null, string confirm = null)
    {
        Run("click Play", "press MultiPlayer", "click RWRegister", "wait 0.5",
            "click email", "type " + (email ?? name + "@example.com"), "click username", "type " + name,
            "click password", "type " + password, "click confrimPassword", "type " + (confirm ?? password), "click RWSubmit");
    }

    public void Dispose()
    {
        NetworkForntEnd._NetworkForntEnd?.GameInstance?.Disconnect();
        if (ownServer) Server.Stop();
        // Nothing the game ran threw.
        Assert.Empty(Debug.errors);
    }
}
