using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 17: the data-storage calls that no screen reaches yet, and the server's answers they rest on.
public class DataStorageTests
{
    static void Call(Play play, IEnumerator routine)
    {
        DataStorgeApi._DataStorgeApi.StartCoroutine(routine);
        play.Run("wait 0.1");
    }

    static Play Alice()
    {
        var play = new Play();
        play.Api("signup", "username=alice&password=secret&email=a@example.com");
        play.Restart("alice");
        return play;
    }

    [Fact]
    public void EditUsernameRenames()
    {
        using var play = Alice();
        Call(play, DataStorgeApi._DataStorgeApi.EditUsername("alice", "alicia"));
        Assert.Equal("alicia", play.Server.Storage.Users[0].username);
    }

    [Fact]
    public void ChangeMoneyAddsToTheBalance()
    {
        using var play = Alice();
        Call(play, DataStorgeApi._DataStorgeApi.ChangeMoney(-120));
        Assert.Equal(380, PlayerPrefs.GetInt("money"));
        Assert.Equal(380, play.Server.Storage.Users[0].money);
    }

    [Fact]
    public void BoardFListsEveryUserByScore()
    {
        using var play = Alice();
        play.Api("signup", "username=bob&password=x&email=b@example.com");
        play.Server.Storage.Users[1].score = 30;
        Config._LeaderBoard.Clear();
        Call(play, DataStorgeApi._DataStorgeApi.BoardF());
        Assert.Equal(new[] { "bob", "alice" }, Config._LeaderBoard.Select(l => l.Name));
    }

    [Fact]
    public void FacebookConnectLinksTheAccountOnce()
    {
        using var play = Alice();
        DataStorgeApi._DataStorgeApi.textTest = "{\"id\":\"77\",\"name\":\"Alice\"}";
        Call(play, DataStorgeApi._DataStorgeApi.FacebookConnect("", "alice"));
        Assert.Equal("77", play.Server.Storage.Users[0].facebookId);
        Assert.Equal("already", play.Api("fbconnect", "json={\"id\":\"78\"}&username=alice"));
    }

    [Fact]
    public void GameVersionAndForgotPasswordAreAnswered()
    {
        using var play = Alice();
        Call(play, DataStorgeApi._DataStorgeApi.GameVersion());
        Call(play, DataStorgeApi._DataStorgeApi.ForgotPassword("a@example.com"));
        Assert.DoesNotContain(Debug.errors, e => !e.Contains("Board"));
        Assert.Equal(StandIn.DataStorage.Version, play.Api("version", "version=1.0&id=1"));
        Assert.Equal("sent", play.Api("resetemail", "email=a@example.com"));
        Assert.Equal("false", play.Api("resetemail", "email=nobody@example.com"));
    }

    [Fact]
    public void ServerRefusesWrongKeysAndMissingFields()
    {
        using var play = Alice();
        Config.gameKeyDataStorage = "other";
        try
        {
            Call(play, DataStorgeApi._DataStorgeApi.ChangeMoney(100));
            Assert.Equal(500, play.Server.Storage.Users[0].money);
        }
        finally { Config.gameKeyDataStorage = "YOUR_GAME_KEY"; }
        var form = System.Web.HttpUtility.ParseQueryString("APP_key=bad&gameKEY=YOUR_GAME_KEY&id=1&newmoney=5");
        Assert.Equal("wrong", play.Server.Storage.Handle("changemoney", form));
        Assert.Equal("error", play.Api("changemoney", "id=1"));
    }

    [Fact]
    public void UsersOutlastARestartOfTheServer()
    {
        using var play = Alice();
        var file = (string)typeof(StandIn.DataStorage).GetField("file", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(play.Server.Storage);
        var again = new StandIn.DataStorage(file, Config.authenticationDataStorage, Config.gameKeyDataStorage);
        Assert.Equal("alice", again.Users.Single().username);
    }
}
