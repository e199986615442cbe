// The other player of an online test: a second client of the Photon stand-in, made with the
// game's own GameInstance, that keeps the events it gets instead of playing them.
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class Other : GameInstance
{
    public readonly List<EventData> Events = new List<EventData>();

    public override void OnEvent(EventData photonEvent) => Events.Add(photonEvent);

    public static Other Connect(Play play, string name, string password = "secret")
    {
        play.SignUp(name, password);
        var other = new Other { MasterServerAddress = play.Server.Url, UserId = name };
        other.LocalPlayer.SetCustomProperties(new Hashtable { ["PlayerName"] = name, ["Point"] = 0, ["Character"] = 0, ["Token"] = 4, ["PlayerState"] = "1" });
        other.Connect();
        return other;
    }

    public void CreateRoom(string name, string password = "") =>
        OpCreateRoom(name, true, true, 3,
            new Hashtable { ["PlayerTurn"] = "1", ["LevelPic"] = "0", ["RoomPassword"] = password },
            new[] { "RoomPassword" });
}
