/*
 * Plays the online side against a second Photon client, Other, which the test steers and pumps by
 * hand. Lobby registers alice, Room adds a room she created with bob joined, and Game has both
 * players ready so the board is up. After alice acts, bob.Service() lets bob take in what she sent
 * before his room, properties or Events are checked. After bob acts, a short wait lets alice's
 * game handle it.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// Jobs 6 to 8: the lobby, the room and the online game, against a second Photon client.
public class OnlineTests
{
    /// <summary>
    /// The game's own Photon client, alice's side.
    /// </summary>
    static GameInstance Client => NetworkForntEnd._NetworkForntEnd.GameInstance;

    static Play Lobby(string name = "alice")
    {
        var play = new Play();
        play.Register(name);
        play.Run("wait 0.1");
        return play;
    }

    /// <summary>
    /// Fills in the create-room popup with a name and no password.
    /// </summary>
    static void CreateRoom(Play play, string name) =>
        play.Run("click LCreateRoom", "press popupTextbox", "type " + name, "press popupCreateRoom");

    [Fact]
    public void CreatedRoomIsListedForTheOtherPlayer()
    {
        using var play = Lobby();
        CreateRoom(play, "Fun");
        Assert.Equal(GUIWindow.InroomWindow, GUIManager.guiManager._GUIWindow);
        Assert.Contains("Inroom/Username1: alice | Inroom/Username2: Waiting ....", play.Screen());
        var bob = Other.Connect(play, "bob");
        Assert.Equal(1, bob.RoomInfoList["Fun"].PlayerCount);
        // A room made without a password carries an empty RoomPassword property.
        Assert.Equal("", bob.RoomInfoList["Fun"].CustomProperties["RoomPassword"]);
    }

    [Fact]
    public void TakenRoomNameWarns()
    {
        using var play = Lobby();
        Other.Connect(play, "bob").CreateRoom("Fun");
        // The wait lets alice's lobby list bob's room before she tries the same name.
        play.Run("wait 0.1");
        CreateRoom(play, "Fun");
        Assert.Equal("A room with that name exists.", Play.Popup());
        Assert.Equal(GUIWindow.LobbyWindow, GUIManager.guiManager._GUIWindow);
    }

    [Fact]
    public void PrivateRoomIsJoinedFromTheListWithItsPassword()
    {
        using var play = Lobby();
        var bob = Other.Connect(play, "bob");
        bob.CreateRoom("Secret", "pw");
        // Pressing the room's name in the list opens the join popup; a wrong password keeps alice
        // out of the room.
        play.Run("wait 0.1", "press Secret", "press popupTextbox", "type bad", "press popupJoin");
        Assert.Equal("Wrong password.", Play.Popup());
        Assert.Null(Client.CurrentRoom);

        play.Run("press OK", "press Secret", "press popupTextbox", "type pw", "press popupJoin");
        Assert.Equal(GUIWindow.InroomWindow, GUIManager.guiManager._GUIWindow);
        Assert.Equal("Secret", Client.CurrentRoom.Name);
        // Bob made the room, so he is shown in slot 1 and alice in slot 2.
        Assert.Contains("Inroom/Username1: bob | Inroom/Username2: alice", play.Screen());
    }

    [Fact]
    public void PrivateRoomIsCreatedWithAPassword()
    {
        using var play = Lobby();
        // None#2 and popupTextbox#2 reach the second such button and text box of the popup, and
        // the text typed into that box becomes the room's password.
        play.Run("click LCreateRoom", "press popupTextbox", "type Mine", "press None#2", "press popupTextbox#2", "type pw", "press popupCreateRoom");
        Assert.Equal("pw", Other.Connect(play, "bob").RoomInfoList["Mine"].CustomProperties["RoomPassword"]);
    }

    static (Play, Other) Room(string other = "bob", int token = 4)
    {
        var play = Lobby();
        CreateRoom(play, "Fun");
        var bob = Other.Connect(play, other);
        // Bob's token is set before he joins, so the room sees it when he enters.
        bob.LocalPlayer.SetCustomProperties(new Hashtable { ["Token"] = token });
        bob.OpJoinRoom("Fun");
        play.Run("wait 0.1");
        return (play, bob);
    }

    [Fact]
    public void InTheRoomCharacterTokenAndMapChangeForBoth()
    {
        var (play, bob) = Room();
        using (play)
        {
            play.Run("click Character1", "click Token1", "click Map");
            // Service pumps bob's client so alice's changes reach his copy of the room.
            bob.Service();
            // Alice made the room, so she is its master client.
            var alice = bob.CurrentRoom.Players[bob.CurrentRoom.MasterClientId];
            Assert.Equal(1, alice.CustomProperties["Character"]);
            Assert.Equal(2, alice.CustomProperties["Token"]);
            Assert.Equal(1, bob.CurrentRoom.CustomProperties["LevelPic"]);
            Assert.Equal("Level2", bob.CurrentRoom.CustomProperties["LevelName"]);

            bob.LocalPlayer.SetCustomProperties(new Hashtable { ["Character"] = 1 });
            // Bob has already picked character 1, and the wait lets alice's screen show it in slot
            // 2 beside her own.
            play.Run("click Character2", "wait 0.1");
            var screen = play.Screen();
            Assert.Contains("Inroom/Character1=character1 | Inroom/Character2=character1", screen);
            Assert.Contains("Inroom/Map=map1", screen);
            // Slot 2 is bob's: alice's click on it changes nothing.
            bob.Service();
            Assert.Equal(1, bob.LocalPlayer.CustomProperties["Character"]);
        }
    }

    [Fact]
    public void TheSameTokenMovesOnOnlyForThePlayerWhoJoined()
    {
        var (play, bob) = Room(token: 1);
        using (play)
        {
            play.Run("wait 0.5");
            // Bob joined with the same token, so he is the one moved on, and alice, who made the
            // room, keeps token 1.
            Assert.Equal(1, Client.LocalPlayer.CustomProperties["Token"]);

            // In carol's room alice joins second, so she is the one to move on.
            play.Run("click LeaveRoom", "wait 1");
            var carol = Other.Connect(play, "carol");
            carol.LocalPlayer.SetCustomProperties(new Hashtable { ["Token"] = 1 });
            carol.CreateRoom("Carol's");
            // Carol's room has no password, so the popup is joined without typing anything.
            play.Run("wait 0.1", "press Carol's", "press popupJoin", "wait 0.5");
            Assert.Equal("Carol's", Client.CurrentRoom.Name);
            Assert.NotEqual(1, Client.LocalPlayer.CustomProperties["Token"]);
        }
    }

    [Fact]
    public void AddTheOtherPlayerAsAFriendByAccountName()
    {
        // The name is shown shaped, but the request names the account.
        var (play, bob) = Room("سامي");
        using (play)
        {
            Assert.True(Play.Find("add2").activeSelf);
            play.Run("click add2");
            Assert.Equal("Friend request sent.", Play.Popup());
            // The request is filed under the account name as stored on the server.
            Assert.Contains("alice", play.User("سامي").requests);
        }
    }

    [Fact]
    public void BothReadyStartsTheGameAndLeaveRoomReturnsToTheLobby()
    {
        var (play, bob) = Room();
        using (play)
        {
            play.Run("click IRReady");
            // Alice being ready on her own does not start the game.
            Assert.Equal(GUIWindow.InroomWindow, GUIManager.guiManager._GUIWindow);
            bob.LocalPlayer.SetCustomProperties(new Hashtable { ["PlayerState"] = "2" });
            play.Run("wait 0.1");
            Assert.Equal(GUIWindow.GameWindow, GUIManager.guiManager._GUIWindow);

            play.Run("click GameExit", "wait 1");
            Assert.Equal(GUIWindow.LobbyWindow, GUIManager.guiManager._GUIWindow);
            Assert.Null(Client.CurrentRoom);
            bob.Service();
            // Bob stays behind alone and takes over as master client.
            Assert.Single(bob.CurrentRoom.Players);
            Assert.True(bob.LocalPlayer.IsMasterClient);
        }
    }

    static (Play, Other) Game()
    {
        var (play, bob) = Room();
        // Bob is ready before alice clicks, so her click starts the game.
        bob.LocalPlayer.SetCustomProperties(new Hashtable { ["PlayerState"] = "2" });
        play.Run("click IRReady", "wait 0.1");
        return (play, bob);
    }

    [Fact]
    public void MovesAndTurnsCrossToTheOtherPlayer()
    {
        var (play, bob) = Game();
        using (play)
        {
            // Alice's first drop lands at the bottom of column 3; the turn then passes to player
            // 2, so her second drop, in column 2, is not played.
            play.Run("drop 3", "drop 2");
            Assert.Equal('R', global::Game.matrix[3, 0]);
            Assert.Equal('N', global::Game.matrix[2, 0]);
            bob.Service();
            var move = Assert.Single(bob.Events).Content;
            // The move reaches bob as a single event holding column 3, row 0 and team 1.
            Assert.Equal((3, 0, 1), ((int)move["column"], (int)move["row"], (int)move["team"]));
            Assert.Equal("2", bob.CurrentRoom.CustomProperties["PlayerTurn"]);
            // The moods follow the turn; the faces are the players' tokens.
            play.Run("wait 0.1");
            // With the turn on player 2, player 1 stands and player 2 plays happy 1, and the
            // second team's shape uses face 4, which is bob's token.
            Assert.Equal("stand", Play.Find("Player1").GetComponent<SkeletonAnimation>().animationName);
            Assert.Equal("happy 1", Play.Find("Player2").GetComponent<SkeletonAnimation>().animationName);
            Assert.Equal("token face 4", Play.Find("Team2Shape").transform.GetChild(0).GetComponent<SkeletonAnimation>().skeletonDataAsset.name);

            bob.SendMove(3, 1, 2, 4);
            // Bob's move and the turn handed back to player 1 reach alice after the wait, and his
            // piece stacks on hers at row 1.
            bob.CurrentRoom.SetCustomProperties(new Hashtable { ["PlayerTurn"] = "1" });
            play.Run("wait 0.1");
            Assert.Equal('B', global::Game.matrix[3, 1]);
            Assert.Equal(2, global::Game._Game._Token[3].row);
        }
    }

    [Fact]
    public void ChatCrossesBothWays()
    {
        var (play, bob) = Game();
        using (play)
        {
            // Typing into the chat sends the line to bob and closes the Chat1 box.
            play.Run("click Chat1", "type hello bob");
            bob.Service();
            var line = Assert.Single(bob.Events);
            Assert.Equal("hello bob", line.Content["text"]);
            Assert.False(Play.Find("GameBoard").transform.FindChild("Chat1").gameObject.activeSelf);

            bob.SendChatText(2, "hi alice");
            play.Run("wait 0.1");
            Assert.Contains("ChatBox/Text: hi alice", play.Screen());
        }
    }

    [Fact]
    public void FourInARowShowsTheResultSendsGameEndAndReturnsToTheRoom()
    {
        var (play, bob) = Game();
        using (play)
        {
            for (int i = 0; i < 3; i++)
            {
                play.Run("wait 0.1", "drop 3");
                bob.SendMove(4, i, 2, 4);
                bob.CurrentRoom.SetCustomProperties(new Hashtable { ["PlayerTurn"] = "1" });
            }
            // The two-second wait lets the result window come up after the win.
            play.Run("wait 0.1", "drop 3", "wait 2");
            Assert.Equal(GUIWindow.ResultWindow, GUIManager.guiManager._GUIWindow);
            Assert.Contains("ResultWindow/Result=win", play.Screen());
            Assert.Contains("ResultMoney: 10", play.Screen());
            var alice = play.User("alice");
            // The win pays 10, so money goes from 500 to 510, both on the server and in
            // PlayerPrefs.
            Assert.Equal((510, 25), (alice.money, alice.score));
            Assert.Equal(510, PlayerPrefs.GetInt("money"));

            play.Run("click FinishedGame");
            Assert.Equal(GUIWindow.InroomWindow, GUIManager.guiManager._GUIWindow);
            // Back in the room, alice's PlayerState is 1 again, whereas 2 marks a ready player.
            Assert.Equal("1", Client.LocalPlayer.CustomProperties["PlayerState"]);
        }
    }

    [Fact]
    public void LeaveRoomReturnsToTheLobby()
    {
        var (play, bob) = Room();
        using (play)
        {
            play.Run("click LeaveRoom", "wait 1");
            Assert.Equal(GUIWindow.LobbyWindow, GUIManager.guiManager._GUIWindow);
            // The client ends up back in the lobby, and no warning is left open.
            Assert.Equal(ExitGames.Client.Photon.LoadBalancing.ClientState.JoinedLobby, Client.State);
            Assert.Null(Play.Popup());
        }
    }

    [Fact]
    public void LeaveIsSentAgainOnceASecondUntilItIsAnswered()
    {
        var (play, bob) = Room();
        using (play)
        {
            // Pointing the master address at a port where nothing listens makes every leave
            // attempt fail.
            Client.MasterServerAddress = "http://127.0.0.1:1/";
            play.Run("click LeaveRoom", "wait 4.5");
            // Since the leave is sent once a second, it is tried at 0, 1, 2, 3 and 4 seconds
            // within the 4.5-second wait, giving five errors.
            Assert.Equal(5, Debug.errors.RemoveAll(e => e.StartsWith("Photon leave")));
            Client.MasterServerAddress = play.Server.Url;
            play.Run("wait 1");
            Assert.Equal(ExitGames.Client.Photon.LoadBalancing.ClientState.JoinedLobby, Client.State);
            // The service errors logged while no server answered are also taken off the shared
            // list.
            Debug.errors.RemoveAll(e => e.StartsWith("Photon service"));
        }
    }
}
