/*
 * Drives the account screens through Play's scripted clicks, key presses and typing. Each test
 * checks the outcome in up to three places: the window GUIManager shows, the values saved in
 * PlayerPrefs, and the Photon client's identity or the server's stored users. Each test builds its
 * own Play inside a using, so its state is disposed at the end. Register goes through the form and
 * lands in the lobby, while SignUp only creates the account on the server. Popup reads the warning
 * being shown, or null when none is.
 */
using UnityEngine;
using Xunit;

// Jobs 3 to 5: register, log in, Facebook, log out.
public class AccountTests
{
    [Fact]
    public void SignUpLandsInTheLobbyUnderTheNewName()
    {
        using var play = new Play();
        play.Register("alice");
        Assert.Equal(GUIWindow.LobbyWindow, GUIManager.guiManager._GUIWindow);
        Assert.Equal("alice", PlayerPrefs.GetString("username"));
        Assert.Equal(500, PlayerPrefs.GetInt("money"));
        Assert.Equal(1, PlayerPrefs.GetInt("login"));
        // The new name reaches Photon twice, as the client's UserId and as the local player's
        // PlayerName custom property.
        var client = NetworkForntEnd._NetworkForntEnd.GameInstance;
        Assert.Equal("alice", client.UserId);
        Assert.Equal("alice", client.LocalPlayer.CustomProperties["PlayerName"]);
        Assert.Null(Play.Popup());
    }

    [Theory]
    [InlineData("bad-email", "alice", "secret", "The email is not valid.")]
    [InlineData("al@example.com", "al", "secret", "The username must have at least 3 letters.")]
    [InlineData("al@example.com", "alice", "other", "The passwords do not match.")]
    public void SignUpChecksTheFormBeforeTheServer(string email, string name, string confirm, string warning)
    {
        // Each row breaks one rule of the form, and the warning must come before any request, so
        // the server's user list stays empty.
        using var play = new Play();
        play.Register(name, "secret", email, confirm);
        Assert.Equal(warning, Play.Popup());
        Assert.Empty(play.Server.Storage.Users);
    }

    [Fact]
    public void SignUpWithATakenNameWarns()
    {
        using var play = new Play();
        // The name is taken on the server first, so the form's request is the one refused and the
        // player stays on the registration window.
        play.SignUp("alice", "x");
        play.Register("alice");
        Assert.Equal("That username is taken.", Play.Popup());
        Assert.Equal(GUIWindow.RegistrationWindow, GUIManager.guiManager._GUIWindow);
    }

    [Fact]
    public void LogInWarnsOnAWrongPasswordWaitsOnNoAnswerThenEntersTheLobby()
    {
        using var play = new Play();
        play.SignUp("alice");
        // SignUp leaves alice logged out, so logging in goes through the form from the main menu.
        play.Run("click Play", "press MultiPlayer", "click username", "type alice", "click password", "type wrong", "click RWSubmit");
        Assert.Equal("Wrong username or password.", Play.Popup());
        Assert.Equal("", PlayerPrefs.GetString("username"));

        // No server answers: the form stays, and nothing throws.
        Config.urlDataStorage = "http://127.0.0.1:1/";
        // OK closes the warning, and only the password is typed again, with the username left as
        // it was.
        play.Run("press OK", "click password", "type secret", "click RWSubmit");
        Assert.Equal(GUIWindow.RegistrationWindow, GUIManager.guiManager._GUIWindow);
        Assert.Equal("", PlayerPrefs.GetString("username"));

        // The form keeps both fields after the failed try, so a bare submit against the real
        // server is enough to log in.
        Config.urlDataStorage = play.Server.Url;
        play.Run("click RWSubmit");
        Assert.Equal(GUIWindow.LobbyWindow, GUIManager.guiManager._GUIWindow);
        Assert.Equal("alice", PlayerPrefs.GetString("username"));
        Assert.Equal("alice", NetworkForntEnd._NetworkForntEnd.GameInstance.UserId);
    }

    [Fact]
    public void RegisterAndLoginSwitchTheForm()
    {
        using var play = new Play();
        // The half-second waits let the form switch finish before the email field is looked up.
        play.Run("click Play", "press MultiPlayer", "click RWRegister", "wait 0.5");
        Assert.True(Play.Find("email").activeSelf);
        play.Run("click RWLogin", "wait 0.5");
        // After switching back to login, the email field is no longer among the active objects.
        Assert.Null(System.Linq.Enumerable.FirstOrDefault(Engine.ActiveObjects, g => g.name == "email"));
    }

    [Fact]
    public void FacebookSignUpCancelsUnlessAnAccountSignsIn()
    {
        using var play = new Play();
        // With no Facebook account signed in, the sign-up is cancelled and no user is stored.
        play.Run("click Play", "press MultiPlayer", "click SignupFacebook");
        Assert.Equal("Login cancelled by Player", FacebookManager.facebookManager.status);
        Assert.Empty(play.Server.Storage.Users);

        // Once an account is signed in, the same button stores a user with that Facebook id and
        // returns to the main window, not the lobby.
        FB.SignIn("1001", "carol");
        play.Run("click SignupFacebook");
        Assert.Equal("carol", PlayerPrefs.GetString("username"));
        Assert.Equal(GUIWindow.MainWindow, GUIManager.guiManager._GUIWindow);
        Assert.Equal("1001", play.Server.Storage.Users[0].facebookId);
        Assert.Equal("carol", NetworkForntEnd._NetworkForntEnd.GameInstance.UserId);
    }

    [Fact]
    public void InviteFacebookFriendsSetsTheStatus()
    {
        using var play = new Play();
        FB.SignIn("1001", "carol");
        // After the Facebook sign-up, the popup is dismissed and the test goes back through the
        // main menu to the lobby's friends screen.
        play.Run("click Play", "press MultiPlayer", "click SignupFacebook", "press OK",
            "click Play", "press MultiPlayer", "click LFriends", "click InviteFacebook");
        Assert.Equal("Friend Selector called", FacebookManager.facebookManager.status);
    }

    [Fact]
    public void LogOutAsksYesOrNoAndForgetsTheAccount()
    {
        using var play = new Play();
        play.Register("alice");
        // Leaving the lobby keeps the account; only MWLogout answered with Yes forgets it.
        play.Run("click LobbyLogout");
        Assert.Equal(GUIWindow.MainWindow, GUIManager.guiManager._GUIWindow);

        play.Run("click MWLogout", "press No");
        Assert.Equal("alice", PlayerPrefs.GetString("username"));
        play.Run("click MWLogout", "press Yes");
        Assert.Equal("", PlayerPrefs.GetString("username"));
        Assert.Equal(0, PlayerPrefs.GetInt("login"));
        // With the account forgotten, MultiPlayer opens the registration form again instead of the
        // lobby.
        play.Run("click Play", "press MultiPlayer");
        Assert.Equal(GUIWindow.RegistrationWindow, GUIManager.guiManager._GUIWindow);
    }
}
