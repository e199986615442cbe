/*
 * Calls DataStorgeApi's coroutines directly, with no screen involved, and checks the server's
 * stored users, Config's lists, PlayerPrefs or the api's private error text. Each test starts from
 * Alice, an account signed up on the server and restarted under that name, and runs one call at a
 * time through Call.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 17: the data-storage calls that no screen reaches yet, and the server's answers they rest on.
public class DataStorageTests
{
    /// <summary>
    /// Starts the routine on the api's singleton, then runs a tenth of a second of game time so the
    /// request and its answer are handled before the asserts.
    /// </summary>
    static void Call(Play play, IEnumerator routine)
    {
        DataStorgeApi._DataStorgeApi.StartCoroutine(routine);
        play.Run("wait 0.1");
    }

    static Play Alice()
    {
        var play = new Play();
        play.SignUp("alice");
        // The caller owns the returned Play and disposes it with using.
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
        // The 500 given at sign-up minus 120 leaves 380, both in local prefs and on the server.
        Assert.Equal(380, PlayerPrefs.GetInt("money"));
        Assert.Equal(380, play.Server.Storage.Users[0].money);
    }

    [Fact]
    public void BoardFListsEveryUserByScore()
    {
        using var play = Alice();
        play.SignUp("bob", "x");
        play.Server.Storage.Users[1].score = 30;
        // The list is emptied first so only what BoardF loads is checked; bob's score of 30 puts
        // him above alice.
        Config._LeaderBoard.Clear();
        Call(play, DataStorgeApi._DataStorgeApi.BoardF());
        Assert.Equal(new[] { "bob", "alice" }, Config._LeaderBoard.Select(l => l.Name));
    }

    [Fact]
    public void FacebookConnectLinksTheAccount()
    {
        using var play = Alice();
        Call(play, DataStorgeApi._DataStorgeApi.FacebookConnect("{\"id\":\"77\",\"name\":\"Alice\"}", "alice"));
        Assert.Equal("77", play.Server.Storage.Users[0].facebookId);
    }

    /// <summary>
    /// The api keeps its last message in a private field, which is read here by reflection.
    /// </summary>
    static string Error() => (string)typeof(DataStorgeApi).GetField("error", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(DataStorgeApi._DataStorgeApi);

    [Fact]
    public void ForgotPasswordTellsAKnownEmailFromAnUnknownOne()
    {
        using var play = Alice();
        Call(play, DataStorgeApi._DataStorgeApi.ForgotPassword("alice@example.com"));
        Assert.Equal("check your email", Error());
        Call(play, DataStorgeApi._DataStorgeApi.ForgotPassword("nobody@example.com"));
        Assert.Equal("gameData for the given user is not available", Error());
        Call(play, DataStorgeApi._DataStorgeApi.ForgotPassword("Email"));
        Assert.Equal("Email  not correct.", Error());
    }

    [Fact]
    public void GameVersionIsRefusedUnderAnotherGameKey()
    {
        using var play = Alice();
        // The key is static, so the finally puts back the usual value even when the assert fails.
        Config.gameKeyDataStorage = "other";
        try
        {
            Call(play, DataStorgeApi._DataStorgeApi.GameVersion());
            Assert.Equal("gameKEY IS invalid ", Error());
        }
        finally { Config.gameKeyDataStorage = "YOUR_GAME_KEY"; }
    }
}
