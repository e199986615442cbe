/*
 * Starts the scene fresh through Play and checks what the first frames leave: saved defaults,
 * sound state, the leaderboard, the Photon client's lobby state, and the header, tool box and
 * level pages driven by host commands. Values are put in PlayerPrefs before a Restart or a short
 * wait so that the scene picks them up.
 */
using ExitGames.Client.Photon.LoadBalancing;
using UnityEngine;
using Xunit;

// Job 1: the start, and the parts every screen rests on (NotificationCenter, sound, the header).
public class StartTests
{
    [Fact]
    public void StartSavesDefaultsAsksForTheBoardAndConnectsToTheLobby()
    {
        using var play = new Play();
        play.SignUp("alice");
        // Restart logs alice in directly on the server and saves her id, money and score in
        // PlayerPrefs before rebuilding the scene.
        play.Restart("alice");

        Assert.Equal(GUIWindow.MainWindow, GUIManager.guiManager._GUIWindow);
        Assert.Equal("def", PlayerPrefs.GetString("Skin"));
        // The accessory default is the text "null", not a missing key.
        Assert.Equal("null", PlayerPrefs.GetString("watsh"));
        Assert.True(PlayerPrefs.HasKey("Token5"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1f, AudioListener.volume);
        // alice is the only account on this test's server, so she is the single leaderboard entry.
        Assert.Equal("alice", Assert.Single(Config._LeaderBoard).Name);
        // By the time Restart's frame ends, the client has reached the lobby under alice's name.
        Assert.Equal(ClientState.JoinedLobby, NetworkForntEnd._NetworkForntEnd.GameInstance.State);
        Assert.Equal("alice", NetworkForntEnd._NetworkForntEnd.GameInstance.UserId);
    }

    [Fact]
    public void SoundButtonGoesThroughTheNotificationCenterToGuiEvents()
    {
        using var play = new Play();
        play.Run("click Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("Sound/SoundOff=sound off", play.Screen());

        play.Run("click Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1f, AudioListener.volume);
        // Turning sound on again also clears the pause.
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void SavedMuteIsAppliedAtTheStart()
    {
        using var play = new Play();
        // Saved before Restart, the mute is applied as the scene starts and pauses audio.
        PlayerPrefs.SetInt("Sound", 0);
        play.Restart();
        Assert.True(AudioListener.pause);
        Assert.Contains("SoundOff=sound off", play.Screen());
    }

    [Fact]
    public void HeaderShowsMoneyScoreRankAndTheLanguageSprite()
    {
        using var play = new Play();
        PlayerPrefs.SetInt("money", 720);
        PlayerPrefs.SetInt("score", 350);
        // The short wait lets the header pick up the new values; 350 gives rank2, matching rank 2
        // for a score of 350 in the rules tests.
        play.Run("wait 0.1");
        var screen = play.Screen();
        Assert.Contains("Money/MoneyText: 720", screen);
        Assert.Contains("Score/ScoreText: 350", screen);
        Assert.Contains("GameHeader/Rank=rank2", screen);
        Assert.Contains("GameHeader/Title=title", screen);
    }

    [Fact]
    public void ToolBoxFoldsOpenAndShutByButtonAndByTheSKey()
    {
        using var play = new Play();
        var toolBox = Play.Find("ToolBox").GetComponent<UIToolBox>();
        play.Run("click ToolBoxButton", "wait 1");
        Assert.True(toolBox.isShow);
        Assert.All(toolBox.Buttons, b => Assert.True(b.activeSelf));
        // An open tool box has a y scale of 9; a shut one has a y scale of 1.
        Assert.Equal(9f, toolBox.toolBoxBase.localScale.y);

        play.Run("key S", "wait 1");
        Assert.False(toolBox.isShow);
        Assert.All(toolBox.Buttons, b => Assert.False(b.activeSelf));
        Assert.Equal(1f, toolBox.toolBoxBase.localScale.y);

        // Pressed again while it folds, it opens all the way.
        play.Run("click ToolBoxButton", "wait 1", "key S", "key S", "wait 1");
        Assert.True(toolBox.isShow);
        Assert.Equal(9f, toolBox.toolBoxBase.localScale.y);
        play.Run("click Shop");
        Assert.Equal(GUIWindow.ShopWindow, GUIManager.guiManager._GUIWindow);
    }

    [Fact]
    public void LevelPagesMoveLeftAndRightToAPartialLastPage()
    {
        using var play = new Play();
        // The level count is set before the page opens.
        GUIManager.guiManager.LevelSelectionWindow.transform.FindChild("LevelManager").GetComponent<LevelManager>().levelNumber = 35;
        play.Run("click ToolBoxButton", "wait 1", "click Levels");
        var first = Play.Find("Level1").GetComponent<UILevel>().uiNumbers;
        Assert.Equal(1, first._Number);

        play.Run("click Right");
        // There are ten levels per page, so one click right makes the first slot 11.
        Assert.Equal(11, first._Number);
        Assert.Equal("digit1", first.number2.sprite.name);
        var screen = play.Screen();
        Assert.Contains("Pagination/Page0=page off | Pagination/Page1=page on", screen);

        play.Run("click Left");
        Assert.Equal(1, first._Number);
        // On the first page the left button is disabled.
        Assert.Contains("LevelSelection/Left=Left disabled", play.Screen());

        // 35 levels make four pages, the last holding 31 to 35.
        play.Run("click Right", "click Right", "click Right");
        Assert.Equal(31, first._Number);
        Assert.Contains("LevelSelection/Right=Right disabled", play.Screen());
    }
}
