// Stand-in for Photon's LoadBalancing client (ExitGames.Client.Photon.LoadBalancing), with the
// members the game calls. It talks to the relay in stubs/Server, which stands in for Photon's
// server, over HTTP: an operation's result is in the client's state when the call returns, and
// Service polls for what the other players did. Properties are System.Collections.Hashtable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;

namespace ExitGames.Client.Photon
{
    public class EventData
    {
        public byte Code;
        public int Sender;
        public Hashtable Content;
    }
}

namespace ExitGames.Client.Photon.LoadBalancing
{
    /// <summary>
    /// Photon's ClientState has many more values, one for each step of connecting, joining and
    /// leaving; this stub has only these four.
    /// </summary>
    public enum ClientState { Uninitialized, Disconnected, JoinedLobby, Joined }

    public class Player
    {
        internal LoadBalancingClient client;
        public int ID { get; internal set; } = -1;
        public bool IsLocal { get; internal set; }
        public bool IsMasterClient => client?.CurrentRoom != null && client.CurrentRoom.MasterClientId == ID;
        public Hashtable CustomProperties { get; internal set; } = new Hashtable();
        /// <summary>
        /// This is only a copy of the custom properties; Photon's AllProperties also carries the
        /// player's name.
        /// </summary>
        public Hashtable AllProperties => new Hashtable(CustomProperties);

        public void SetCustomProperties(Hashtable propertiesToSet)
        {
            // A null value is kept under its key here, while Photon removes a property that is set
            // to null.
            foreach (DictionaryEntry e in propertiesToSet) CustomProperties[e.Key] = e.Value;
            if (IsLocal && client.State == ClientState.Joined)
                client.Send("setplayer", new JsonObject { ["props"] = Wire.ToJson(propertiesToSet) });
        }
    }

    public class RoomInfo
    {
        public string Name { get; internal set; }
        public int PlayerCount { get; internal set; }
        public int MaxPlayers { get; internal set; }
        public bool IsOpen { get; internal set; }
        public Hashtable CustomProperties { get; internal set; } = new Hashtable();
    }

    public class Room : RoomInfo
    {
        internal LoadBalancingClient client;
        public int MasterClientId { get; internal set; }
        public Dictionary<int, Player> Players { get; } = new Dictionary<int, Player>();

        public void SetCustomProperties(Hashtable propertiesToSet)
        {
            foreach (DictionaryEntry e in propertiesToSet) CustomProperties[e.Key] = e.Value;
            client.Send("setroom", new JsonObject { ["props"] = Wire.ToJson(propertiesToSet) });
        }
    }

    public class FriendInfo
    {
        public string Name { get; internal set; }
        public bool IsOnline { get; internal set; }
        public string Room { get; internal set; }
    }

    public class LoadBalancingClient
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string session;

        public string MasterServerAddress;
        public string UserId;
        public ClientState State { get; private set; } = ClientState.Uninitialized;
        public Room CurrentRoom { get; private set; }
        public Player LocalPlayer { get; }
        public Dictionary<string, RoomInfo> RoomInfoList { get; } = new Dictionary<string, RoomInfo>();
        public List<FriendInfo> FriendList { get; private set; } = new List<FriendInfo>();

        public LoadBalancingClient() { LocalPlayer = new Player { client = this, IsLocal = true }; }

        /// <summary>Connects under UserId and joins the lobby.</summary>
        public bool Connect()
        {
            session = null;
            var answer = Send("connect", new JsonObject { ["user"] = UserId ?? "" });
            session = (string)answer?["session"];
            return session != null;
        }

        public void Disconnect()
        {
            if (session != null) Send("disconnect", new JsonObject());
            session = null;
            CurrentRoom = null;
            State = ClientState.Disconnected;
        }

        public bool OpCreateRoom(string roomName, bool isVisible, bool isOpen, byte maxPlayers, Hashtable customRoomProperties, string[] propsListedInLobby) =>
            Send("create", new JsonObject
            {
                ["name"] = roomName, ["visible"] = isVisible, ["open"] = isOpen, ["max"] = maxPlayers,
                ["props"] = Wire.ToJson(customRoomProperties ?? new Hashtable()),
                ["lobby"] = new JsonArray((propsListedInLobby ?? new string[0]).Select(p => (JsonNode)p).ToArray()),
                ["player"] = Wire.ToJson(LocalPlayer.CustomProperties),
            }) != null;

        public bool OpJoinRoom(string roomName) =>
            Send("join", new JsonObject { ["name"] = roomName, ["player"] = Wire.ToJson(LocalPlayer.CustomProperties) }) != null;

        public bool OpLeaveRoom() => Send("leave", new JsonObject()) != null;

        public bool OpFindFriends(string[] friendsToFind)
        {
            var answer = Send("findfriends", new JsonObject { ["names"] = new JsonArray(friendsToFind.Select(n => (JsonNode)n).ToArray()) });
            if (answer == null) return false;
            FriendList = answer["friends"].AsArray().Select(f => new FriendInfo
            {
                Name = (string)f["name"], IsOnline = (bool)f["online"], Room = (string)f["room"],
            }).ToList();
            return true;
        }

        /// <summary>Sends an event to each other player in the room.</summary>
        public bool OpRaiseEvent(byte eventCode, Hashtable customEventContent, bool sendReliable) =>
            Send("raise", new JsonObject { ["code"] = eventCode, ["content"] = Wire.ToJson(customEventContent) }) != null;

        /// <summary>
        /// Only events sent with OpRaiseEvent reach this method. Photon's client also receives
        /// join, leave and property-change events here, but this stub shows those only as changes
        /// in the state that Send applies.
        /// </summary>
        public virtual void OnEvent(EventData photonEvent) { }

        /// <summary>Polls the server: the room, the room list and the events sent to this player.</summary>
        public void Service()
        {
            var answer = session == null ? null : Send("service", new JsonObject());
            if (answer == null) return;
            foreach (var e in answer["events"].AsArray())
                OnEvent(new EventData { Code = (byte)(int)e["code"], Sender = (int)e["sender"], Content = Wire.ToHashtable(e["content"]) });
        }

        /// <summary>One request to the relay; the answer's state is applied before it returns (null on a refusal).</summary>
        internal JsonObject Send(string op, JsonObject body)
        {
            if (op != "connect" && session == null) return null;
            body["session"] = session;
            JsonObject answer;
            try
            {
                var response = http.Send(new HttpRequestMessage(HttpMethod.Post, MasterServerAddress.TrimEnd('/') + "/photon/" + op)
                { Content = new StringContent(body.ToJsonString(), Encoding.UTF8, "application/json") });
                answer = JsonNode.Parse(response.Content.ReadAsStringAsync().Result).AsObject();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("Photon " + op + ": " + e.Message);
                return null;
            }
            if (answer["state"] != null) Apply(answer["state"].AsObject());
            return (bool)answer["ok"] ? answer : null;
        }

        void Apply(JsonObject state)
        {
            // The room list is rebuilt from every answer, whether or not the client is in a room;
            // Photon updates it only while the client is in the lobby.
            RoomInfoList.Clear();
            foreach (var r in state["rooms"].AsArray())
                RoomInfoList[(string)r["name"]] = new RoomInfo
                {
                    Name = (string)r["name"], PlayerCount = (int)r["count"], MaxPlayers = (int)r["max"],
                    IsOpen = (bool)r["open"], CustomProperties = Wire.ToHashtable(r["props"]),
                };
            var room = state["room"];
            if (room == null)
            {
                CurrentRoom = null;
                LocalPlayer.ID = -1;
                State = ClientState.JoinedLobby;
                return;
            }
            if (CurrentRoom == null || CurrentRoom.Name != (string)room["name"])
                CurrentRoom = new Room { client = this, Name = (string)room["name"] };
            CurrentRoom.MaxPlayers = (int)room["max"];
            CurrentRoom.IsOpen = (bool)room["open"];
            CurrentRoom.MasterClientId = (int)room["master"];
            CurrentRoom.CustomProperties = Wire.ToHashtable(room["props"]);
            LocalPlayer.ID = (int)state["actor"];
            var players = new Dictionary<int, Player>();
            foreach (var p in room["players"].AsArray())
            {
                int id = (int)p["id"];
                var player = id == LocalPlayer.ID ? LocalPlayer
                    : CurrentRoom.Players.TryGetValue(id, out var known) ? known : new Player { client = this, ID = id };
                player.CustomProperties = Wire.ToHashtable(p["props"]);
                players[id] = player;
            }
            CurrentRoom.Players.Clear();
            foreach (var pair in players) CurrentRoom.Players[pair.Key] = pair.Value;
            CurrentRoom.PlayerCount = players.Count;
            State = ClientState.Joined;
        }
    }

    /// <summary>Properties on the wire: string keys, with string, whole number and true/false values.</summary>
    static class Wire
    {
        internal static JsonObject ToJson(Hashtable table)
        {
            var o = new JsonObject();
            // Any value that is not null, a bool or a whole number is sent as its string, and
            // ToHashtable gives every number back as an int. Photon keeps floats, bytes, arrays
            // and other types as they were sent.
            foreach (DictionaryEntry e in table)
                o[e.Key.ToString()] = e.Value switch
                {
                    null => null,
                    bool b => JsonValue.Create(b),
                    int or short or byte or long => JsonValue.Create(Convert.ToInt64(e.Value)),
                    _ => JsonValue.Create(e.Value.ToString()),
                };
            return o;
        }

        internal static Hashtable ToHashtable(JsonNode node)
        {
            var table = new Hashtable();
            foreach (var pair in node.AsObject())
                table[pair.Key] = pair.Value == null ? null
                    : pair.Value.GetValueKind() == System.Text.Json.JsonValueKind.String ? (string)pair.Value
                    : pair.Value.GetValueKind() == System.Text.Json.JsonValueKind.Number ? (object)(int)pair.Value
                    : (object)(bool)pair.Value;
            return table;
        }
    }
}
