using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 9 and 10: friends, requests and the leaderboard.
public class FriendsTests
{
    static string Popup() => UIPopup.Popup.active ? UIPopup.Popup._Message : null;
    static StandIn.User User(Play play, string name) => play.Server.Storage.Users.Single(u => u.username == name);
    static void AddFriend(Play play, string name) => play.Run("click FADDFriend", "press popupTextbox", "type " + name, "press popupADD");

    [Fact]
    public void AddAFriendByNameAndARepeatedRequestWarns()
    {
        using var play = new Play();
        play.Api("signup", "username=bob&password=secret&email=b@example.com");
        play.Register("alice");
        play.Run("click LFriends");
        AddFriend(play, "bob");
        Assert.Equal("Friend request sent.", Popup());
        Assert.Equal(new[] { "alice" }, User(play, "bob").requests);

        play.Run("press OK");
        AddFriend(play, "bob");
        Assert.Equal("The request was sent already.", Popup());
        play.Run("press OK");
        AddFriend(play, "nobody");
        Assert.Equal("There is no such player.", Popup());
    }

    [Fact]
    public void RequestsAreAcceptedOrRejected()
    {
        using var play = new Play();
        play.Register("alice");
        foreach (var name in new[] { "carol", "dave" })
        {
            play.Api("signup", "username=" + name + "&password=x&email=" + name + "@example.com");
            play.Api("friendrequest", "from=" + name + "&to=alice");
        }
        play.Run("click LFriends");
        Assert.Equal(new[] { "carol", "dave" }, Config._FriendsRequest);

        play.Run("press friendYes");
        Assert.Equal("Friend request accepted.", Popup());
        Assert.Equal(new[] { "alice" }, User(play, "carol").friends);
        Assert.Equal("carol", Assert.Single(Config._Friends).Name);

        play.Run("press OK", "press friendX#2");
        Assert.Equal("Friend request rejected.", Popup());
        Assert.Empty(User(play, "alice").requests);
        Assert.Empty(User(play, "dave").friends);
        play.Run("press OK");
        AddFriend(play, "carol");
        Assert.Equal("You are friends already.", Popup());
    }

    [Fact]
    public void FriendsListOffersJoinWhileTheFriendsRoomHasOnePlayer()
    {
        using var play = new Play();
        play.Register("alice");
        var bob = Other.Connect(play, "bob");
        play.Api("friendrequest", "from=bob&to=alice");
        play.Api("friendrequestreply", "from=bob&to=alice&value=accept");
        bob.CreateRoom("Bobs");
        play.Run("click LobbyLogout", "click Play", "press MultiPlayer", "wait 0.2", "click LFriends", "wait 1.5");
        Assert.Contains("label: bob | button: scorllFriendsJoin", play.Screen());

        play.Run("press scorllFriendsJoin");
        Assert.Equal(GUIWindow.InroomWindow, GUIManager.guiManager._GUIWindow);
        Assert.Equal("Bobs", NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.Name);
    }

    [Fact]
    public void LeaderboardShowsTheUserAndFriendsEachWithItsRank()
    {
        using var play = new Play();
        foreach (var (name, score) in new[] { ("alice", 120), ("bob", 400), ("carol", 0), ("eve", 2000) })
        {
            play.Api("signup", "username=" + name + "&password=secret&email=" + name + "@example.com");
            play.Server.Storage.Users.Single(u => u.username == name).score = score;
        }
        play.Api("friendrequest", "from=bob&to=alice");
        play.Api("friendrequestreply", "from=bob&to=alice&value=accept");
        play.Api("friendrequest", "from=carol&to=alice");
        play.Api("friendrequestreply", "from=carol&to=alice&value=accept");
        play.Restart("alice");
        play.Run("click ToolBoxButton", "wait 1", "click Leaderboard");
        var gui = play.Screen();
        Assert.True(gui.Contains("label: 1 | label: bob | image: rank2 | label: 2 | label: alice | image: rank1 | label: 3 | label: carol | image: rank0"), gui);
        Assert.DoesNotContain("eve", gui);
    }
}
