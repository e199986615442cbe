/*
 * Tests the friends and leaderboard screens, with other accounts and friendships made straight on
 * the server through Play.Api while alice drives the lobby by clicks. The checks cover popup
 * warnings, the server's request and friend lists, Config's friend lists and the drawn GUI text.
 * BefriendAlice and AddFriend are shared steps: the first sends and accepts a request on the
 * server, the second fills in the add-friend popup.
 */
using UnityEngine;
using Xunit;

// Jobs 9 and 10: friends, requests and the leaderboard.
public class FriendsTests
{
    /// <summary>name's request to alice, accepted, made straight on the server.</summary>
    static void BefriendAlice(Play play, string name)
    {
        play.Api("friendrequest", "from=" + name + "&to=alice");
        play.Api("friendrequestreply", "from=" + name + "&to=alice&value=accept");
    }

    /// <summary>
    /// Opens the add-friend popup, types the name into its text box and sends it.
    /// </summary>
    static void AddFriend(Play play, string name) => play.Run("click FADDFriend", "press popupTextbox", "type " + name, "press popupADD");

    [Fact]
    public void AddAFriendByNameAndARepeatedRequestWarns()
    {
        using var play = new Play();
        play.SignUp("bob");
        play.Register("alice");
        play.Run("click LFriends");
        AddFriend(play, "bob");
        Assert.Equal("Friend request sent.", Play.Popup());
        // The request is kept on the receiver's side, under bob.
        Assert.Equal(new[] { "alice" }, play.User("bob").requests);

        play.Run("press OK");
        AddFriend(play, "bob");
        Assert.Equal("The request was sent already.", Play.Popup());
        play.Run("press OK");
        AddFriend(play, "nobody");
        Assert.Equal("There is no such player.", Play.Popup());
    }

    [Fact]
    public void RequestsAreAcceptedOrRejected()
    {
        using var play = new Play();
        play.Register("alice");
        foreach (var name in new[] { "carol", "dave" })
        {
            play.SignUp(name, "x");
            // Both requests reach alice on the server before she opens the friends screen, which
            // then lists them in the order they were sent.
            play.Api("friendrequest", "from=" + name + "&to=alice");
        }
        play.Run("click LFriends");
        Assert.Equal(new[] { "carol", "dave" }, Config._FriendsRequest);

        play.Run("press friendYes");
        Assert.Equal("Friend request accepted.", Play.Popup());
        Assert.Equal(new[] { "alice" }, play.User("carol").friends);
        Assert.Equal("carol", Assert.Single(Config._Friends).Name);

        // friendX#2 presses the second reject button, the one on dave's row.
        play.Run("press OK", "press friendX#2");
        Assert.Equal("Friend request rejected.", Play.Popup());
        Assert.Empty(play.User("alice").requests);
        Assert.Empty(play.User("dave").friends);
        play.Run("press OK");
        // A request to someone who is already a friend is refused with its own warning.
        AddFriend(play, "carol");
        Assert.Equal("You are friends already.", Play.Popup());
    }

    [Fact]
    public void FriendsListOffersJoinWhileTheFriendsRoomHasOnePlayer()
    {
        using var play = new Play();
        play.Register("alice");
        var bob = Other.Connect(play, "bob");
        BefriendAlice(play, "bob");
        bob.CreateRoom("Bobs");
        // Alice leaves the lobby and comes back after the friendship and bob's room exist, and the
        // wait lets the friends list load; the join button is drawn right after bob's name.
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
            play.SignUp(name);
            play.User(name).score = score;
        }
        BefriendAlice(play, "bob");
        BefriendAlice(play, "carol");
        // Only alice and her two friends are ranked: scores of 400, 120 and 0 give bob, alice and
        // carol ranks 1 to 3, and eve's 2000 is left out because she is no friend.
        play.Restart("alice");
        play.Run("click ToolBoxButton", "wait 1", "click Leaderboard");
        var gui = play.Screen();
        Assert.True(gui.Contains("label: 1 | label: bob | image: rank2 | label: 2 | label: alice | image: rank1 | label: 3 | label: carol | image: rank0"), gui);
        Assert.DoesNotContain("eve", gui);
    }
}
