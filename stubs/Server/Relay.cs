// Stand-in for Photon's server: a lobby of connected clients, rooms with their properties and
// players, events relayed to the others in a room, and friends found by user id. Each answer
// carries the client's state: the visible rooms, its room and its actor number.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public class Relay
    {
        class Session
        {
            public string id, user;
            public Room room;
            public int actor;
            public JsonObject props = new JsonObject();
            public List<JsonNode> events = new List<JsonNode>();
            public DateTime seen = DateTime.UtcNow;
        }

        class Room
        {
            public string name;
            public bool visible, open;
            public int max, master, nextActor = 1;
            public JsonObject props;
            public List<string> lobby;
            public List<Session> players = new List<Session>();
        }

        /// <summary>A client not heard from for this long has gone.</summary>
        public static TimeSpan Timeout = TimeSpan.FromSeconds(10);
        readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();

        public JsonObject Handle(string op, JsonObject body)
        {
            foreach (var stale in sessions.Values.Where(s => DateTime.UtcNow - s.seen > Timeout).ToList()) Drop(stale);
            Session session;
            if (op == "connect")
            {
                session = new Session { id = Guid.NewGuid().ToString("N"), user = (string)body["user"] };
                sessions[session.id] = session;
                return Answer(session, true, new JsonObject { ["session"] = session.id });
            }
            if (!sessions.TryGetValue((string)body["session"] ?? "", out session))
                return new JsonObject { ["ok"] = false };
            session.seen = DateTime.UtcNow;
            var extra = new JsonObject();
            bool ok = true;
            switch (op)
            {
                case "disconnect":
                    Drop(session);
                    return new JsonObject { ["ok"] = true };
                case "create":
                    {
                        string name = (string)body["name"];
                        ok = session.room == null && !rooms.ContainsKey(name);
                        if (!ok) break;
                        var room = new Room
                        {
                            name = name, visible = (bool)body["visible"], open = (bool)body["open"], max = (int)body["max"],
                            props = body["props"].AsObject().DeepClone().AsObject(),
                            lobby = body["lobby"].AsArray().Select(p => (string)p).ToList(),
                        };
                        rooms[name] = room;
                        Enter(session, room, body["player"]);
                        room.master = session.actor;
                        break;
                    }
                case "join":
                    {
                        ok = session.room == null && rooms.TryGetValue((string)body["name"], out var room)
                            && room.open && (room.max == 0 || room.players.Count < room.max);
                        if (ok) Enter(session, rooms[(string)body["name"]], body["player"]);
                        break;
                    }
                case "leave":
                    ok = session.room != null;
                    Leave(session);
                    break;
                case "setplayer":
                    ok = session.room != null;
                    if (ok) Merge(session.props, body["props"]);
                    break;
                case "setroom":
                    ok = session.room != null;
                    if (ok) Merge(session.room.props, body["props"]);
                    break;
                case "raise":
                    ok = session.room != null;
                    if (!ok) break;
                    foreach (var other in session.room.players.Where(p => p != session))
                        other.events.Add(new JsonObject { ["code"] = (int)body["code"], ["sender"] = session.actor, ["content"] = body["content"].DeepClone() });
                    break;
                case "findfriends":
                    extra["friends"] = new JsonArray(body["names"].AsArray().Select(n =>
                    {
                        var online = sessions.Values.FirstOrDefault(s => s.user == (string)n && s.user != "");
                        return (JsonNode)new JsonObject { ["name"] = (string)n, ["online"] = online != null, ["room"] = online?.room?.name ?? "" };
                    }).ToArray());
                    break;
                case "service":
                    extra["events"] = new JsonArray(session.events.ToArray());
                    session.events.Clear();
                    break;
                default:
                    return new JsonObject { ["ok"] = false };
            }
            return Answer(session, ok, extra);
        }

        static void Merge(JsonObject into, JsonNode props)
        {
            // A null value stays under its key as null; Photon's server removes a property that is
            // set to null.
            foreach (var pair in props.AsObject()) into[pair.Key] = pair.Value?.DeepClone();
        }

        static void Enter(Session session, Room room, JsonNode player)
        {
            session.room = room;
            session.actor = room.nextActor++;
            session.props = player.AsObject().DeepClone().AsObject();
            room.players.Add(session);
        }

        void Leave(Session session)
        {
            var room = session.room;
            if (room == null) return;
            room.players.Remove(session);
            session.room = null;
            session.events.Clear();
            if (room.players.Count == 0) rooms.Remove(room.name);
            else if (room.master == session.actor) room.master = room.players[0].actor;
        }

        void Drop(Session session)
        {
            Leave(session);
            sessions.Remove(session.id);
        }

        JsonObject Answer(Session session, bool ok, JsonObject extra)
        {
            var state = new JsonObject
            {
                ["rooms"] = new JsonArray(rooms.Values.Where(r => r.visible).Select(r => (JsonNode)new JsonObject
                {
                    ["name"] = r.name, ["count"] = r.players.Count, ["max"] = r.max, ["open"] = r.open,
                    ["props"] = new JsonObject(r.props.Where(p => r.lobby.Contains(p.Key)).Select(p => KeyValuePair.Create(p.Key, p.Value?.DeepClone()))),
                }).ToArray()),
                ["actor"] = session.actor,
            };
            var room = session.room;
            if (room != null)
                state["room"] = new JsonObject
                {
                    ["name"] = room.name, ["max"] = room.max, ["open"] = room.open, ["master"] = room.master,
                    ["props"] = room.props.DeepClone(),
                    ["players"] = new JsonArray(room.players.Select(p => (JsonNode)new JsonObject { ["id"] = p.actor, ["props"] = p.props.DeepClone() }).ToArray()),
                };
            extra["ok"] = ok;
            extra["state"] = state;
            return extra;
        }
    }
}
