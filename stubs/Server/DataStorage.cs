// Stand-in for the game's data-storage API: the answers DataStorgeAPI.cs reads, with the plain
// rules in the README. Users are kept in memory and in a JSON file, so they outlast a restart.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace StandIn
{
    public class User
    {
        public int id;
        public string username, password, email, facebookId;
        public int money, score;
        public List<string> friends = new List<string>();
        public List<string> requests = new List<string>();
    }

    public class DataStorage
    {
        public const string Version = "1.0";
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static readonly Dictionary<string, string[]> needs = new Dictionary<string, string[]>
        {
            ["signup"] = new[] { "username", "password", "email" },
            ["login"] = new[] { "username", "password" },
            ["facebooklogin"] = new[] { "json", "platform" },
            ["fbconnect"] = new[] { "json", "username" },
            ["editusername"] = new[] { "username", "newusername" },
            ["gameend"] = new[] { "id", "gamelevel", "result", "players", "position" },
            ["version"] = new[] { "version", "id" },
            ["resetemail"] = new[] { "email" },
            ["board"] = new string[0],
            ["getfriendsboard"] = new[] { "username" },
            ["changemoney"] = new[] { "newmoney", "id" },
            ["friendrequest"] = new[] { "from", "to" },
            ["friendrequestreply"] = new[] { "from", "to", "value" },
            ["getrequests"] = new[] { "username" },
            ["getfriends"] = new[] { "username" },
        };
        // The calls that only read: the users file is written after any other.
        static readonly HashSet<string> reads = new HashSet<string> { "login", "version", "resetemail", "board", "getfriendsboard", "getrequests", "getfriends" };

        readonly string file, appKey, gameKey;
        public readonly List<User> Users;

        public DataStorage(string file, string appKey, string gameKey)
        {
            this.file = file; this.appKey = appKey; this.gameKey = gameKey;
            Users = File.Exists(file) ? JsonSerializer.Deserialize<List<User>>(File.ReadAllText(file), options) : new List<User>();
        }

        void Save() => File.WriteAllText(file, JsonSerializer.Serialize(Users, options));
        User Named(string name) => Users.FirstOrDefault(u => u.username == name);
        User WithId(string id) => Users.FirstOrDefault(u => u.id.ToString() == id);
        static string Board(IEnumerable<User> users) =>
            string.Join(",", users.OrderByDescending(u => u.score).Select(u => u.username + "," + u.money + "," + u.score));

        User NewUser(string username, string password, string email)
        {
            var user = new User { id = Users.Count == 0 ? 1 : Users.Max(u => u.id) + 1, username = username, password = password, email = email, money = 500 };
            Users.Add(user);
            return user;
        }

        /// <summary>Answers api/name for the posted form, in plain text.</summary>
        public string Handle(string name, NameValueCollection form)
        {
            if (!needs.TryGetValue(name, out var fields)) return null;
            if (form["APP_key"] != appKey) return "wrong";
            if (form["gameKEY"] != gameKey) return "bye";
            if (fields.Any(f => form[f] == null)) return "error";
            string answer = Answer(name, form);
            if (!reads.Contains(name)) Save();
            return answer;
        }

        string Answer(string name, NameValueCollection form)
        {
            User user;
            switch (name)
            {
                case "signup":
                    if (Named(form["username"]) != null) return "false";
                    user = NewUser(form["username"], form["password"], form["email"]);
                    return user.id + "," + user.money + "," + user.score;
                case "login":
                    user = Named(form["username"]);
                    if (user == null || user.password != form["password"]) return "false";
                    return user.id + "," + user.money + "," + user.score;
                case "facebooklogin":
                    {
                        var (fbId, fbName) = Facebook(form["json"]);
                        if (fbId == null) return "error";
                        user = Users.FirstOrDefault(u => u.facebookId == fbId);
                        if (user == null)
                        {
                            string username = fbName;
                            for (int i = 2; Named(username) != null; i++) username = fbName + i;
                            user = NewUser(username, "", "");
                            user.facebookId = fbId;
                        }
                        return user.id + "," + user.username + "," + user.money + "," + user.score;
                    }
                case "fbconnect":
                    {
                        var (fbId, _) = Facebook(form["json"]);
                        if (fbId == null) return "error";
                        user = Named(form["username"]);
                        if (user == null) return "false";
                        if (user.facebookId != null || Users.Any(u => u.facebookId == fbId)) return "already";
                        user.facebookId = fbId;
                        return "done";
                    }
                case "editusername":
                    user = Named(form["username"]);
                    if (user == null || Named(form["newusername"]) != null) return "false";
                    foreach (var u in Users)
                    {
                        u.friends = u.friends.Select(f => f == user.username ? form["newusername"] : f).ToList();
                        u.requests = u.requests.Select(f => f == user.username ? form["newusername"] : f).ToList();
                    }
                    user.username = form["newusername"];
                    return "done";
                case "gameend":
                    user = WithId(form["id"]);
                    if (user == null) return "false";
                    if (form["result"] == "1") { user.money += 10; user.score += 25; }
                    else if (form["result"] == "2") user.money -= 5;
                    return user.money + "," + user.score;
                case "version":
                    return Version;
                case "resetemail":
                    return Users.Any(u => u.email == form["email"]) ? "sent" : "false";
                case "board":
                    return Board(Users);
                case "getfriendsboard":
                    user = Named(form["username"]);
                    if (user == null) return "false";
                    return Board(Users.Where(u => u == user || user.friends.Contains(u.username)));
                case "changemoney":
                    user = WithId(form["id"]);
                    if (user == null || !int.TryParse(form["newmoney"], out int money)) return "false";
                    user.money += money;
                    return user.money.ToString();
                case "friendrequest":
                    {
                        User from = Named(form["from"]), to = Named(form["to"]);
                        if (from == null || to == null || from == to) return "false";
                        if (from.friends.Contains(to.username)) return "alreadyfriends";
                        if (to.requests.Contains(from.username)) return "alreadysent";
                        to.requests.Add(from.username);
                        return "sent";
                    }
                case "friendrequestreply":
                    {
                        User from = Named(form["from"]), to = Named(form["to"]);
                        if (from == null || to == null || !to.requests.Contains(from.username)) return "not";
                        if (form["value"] == "accept")
                        {
                            to.requests.Remove(from.username);
                            from.friends.Add(to.username);
                            to.friends.Add(from.username);
                            return "accepted";
                        }
                        if (form["value"] != "reject") return "error";
                        to.requests.Remove(from.username);
                        return "rejected";
                    }
                case "getrequests":
                    user = Named(form["username"]);
                    if (user == null) return "false";
                    return user.requests.Count == 0 ? "no" : string.Join(",", user.requests);
                default: // getfriends
                    user = Named(form["username"]);
                    if (user == null) return "false";
                    return user.friends.Count == 0 ? "no" : string.Join(",", user.friends);
            }
        }

        /// <summary>The Facebook id and name in the json of a "/me" answer; no id when it does not parse.</summary>
        static (string id, string name) Facebook(string json)
        {
            try
            {
                using var doc = JsonDocument.Parse(json);
                var root = doc.RootElement;
                string id = root.TryGetProperty("id", out var i) ? i.GetString() : null;
                string name = root.TryGetProperty("name", out var n) ? n.GetString() : "fb" + id;
                return (id, string.IsNullOrEmpty(name) ? "fb" + id : name);
            }
            catch (JsonException) { return (null, null); }
        }
    }
}
