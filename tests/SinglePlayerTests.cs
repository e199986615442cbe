/*
 * Plays single games against the computer through host commands. Tests read the static board
 * Game.matrix, the turn in Config._GameTrun, the token objects and the window shown. Board lays
 * out a position by writing cells and each column's fill height in Game._Game._Token, so the next
 * drop lands on top of it. Row 0 is the bottom, where a first drop lands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Job 2: single play against the computer, and the characters that follow it (job 16).
public class SinglePlayerTests
{
    static Play Start()
    {
        var play = new Play();
        play.Run("click Play", "press SinglePlayer");
        return play;
    }

    [Fact]
    public void DropAndTheComputerAnswers()
    {
        using var play = Start();
        Assert.Equal(GUIWindow.GameWindow, GUIManager.guiManager._GUIWindow);
        play.Run("drop 3");
        Assert.Equal('R', Game.matrix[3, 0]);
        // The player's R and the computer's answer are the only filled cells, and the turn is back
        // with player 1.
        Assert.Equal(2, Game.matrix.Cast<char>().Count(c => c != 'N'));
        Assert.Equal(1, Config._GameTrun);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Token").Length);
    }

    [Fact]
    public void FourInARowOpensTheResultTwoSecondsLaterThenBackToTheMainWindow()
    {
        using var play = Start();
        play.Run("drop 0", "drop 1", "drop 2", "drop 4", "drop 5", "drop 6", "drop 0");
        Assert.Equal('B', Game.GetWinner());
        // The window stays on the game until two seconds have passed.
        Assert.Equal(GUIWindow.GameWindow, GUIManager.guiManager._GUIWindow);
        Assert.Equal("sad", Play.Find("Player1").GetComponent<SkeletonAnimation>().animationName);

        play.Run("wait 2");
        Assert.Equal(GUIWindow.ResultWindow, GUIManager.guiManager._GUIWindow);
        var screen = play.Screen();
        Assert.Contains("ResultWindow/Result=lose", screen);
        // At score 0 a loss costs 5, as in the rules table.
        Assert.Contains("ResultMoney: -5", screen);
        Assert.Contains("ResultScore: 0", screen);
        // Opening the result clears the board.
        Assert.Equal('N', Game.GetWinner());

        play.Run("click FinishedGame");
        Assert.Equal(GUIWindow.MainWindow, GUIManager.guiManager._GUIWindow);
    }

    /// <summary>Puts pieces on the board, each column's given from the bottom up.</summary>
    static void Board(params string[] columns)
    {
        for (int c = 0; c < 7; c++)
        {
            for (int r = 0; r < columns[c].Length; r++) Game.matrix[c, r] = columns[c][r];
            // The fill height makes the next drop in this column land above these pieces; passing
            // fewer than seven strings throws on the missing column.
            Game._Game._Token[c].row = columns[c].Length;
        }
    }

    [Fact]
    public void ComputerAnswerThatWinsWhateverThePlayerDoes()
    {
        using var play = Start();
        Board("RR", "BB", "RRB", "RBB", "B", "R", "");
        // The player's R lands at the bottom of column 6; the computer then puts B at column 0,
        // row 2, in line with the B pieces at row 2 of columns 2 and 3.
        play.Run("drop 6");
        // B in column 0 makes four on the third row in column 1, and more after a block there.
        Assert.Equal('B', Game.matrix[0, 2]);
        // The player blocks column 1, row 2, yet B still wins.
        play.Run("drop 1");
        Assert.Equal('B', Game.GetWinner());
    }

    [Fact]
    public void WinWithTheLastEmptyCellIsNoDraw()
    {
        using var play = Start();
        // Forty of the 42 cells are filled: the player takes column 6, row 4, and the computer's
        // answer can only take the last cell, row 5.
        Board("RBBBRB", "BRRRBB", "RRBRRB", "RRBRRR", "BBRBBB", "RBRBBR", "BBRR");
        play.Run("drop 6", "wait 2");
        Assert.Equal(GUIWindow.ResultWindow, GUIManager.guiManager._GUIWindow);
        Assert.Contains("ResultWindow/Result=lose", play.Screen());
    }

    [Fact]
    public void FullColumnTakesNothingAndGivesTheTurnBack()
    {
        using var play = Start();
        Game._Game._Token[2].row = 6;
        // Column 2 is marked full, so the drop places nothing and the turn stays with player 1.
        play.Run("drop 2");
        Assert.Equal(1, Config._GameTrun);
        Assert.Equal('N', Game.matrix[2, 0]);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Token"));
    }

    [Fact]
    public void BadDropIsRefusedAndLeavesBoardAndTurn()
    {
        using var play = Start();
        // Each bad drop prints one line; \r is stripped so the check holds with either newline
        // style.
        Assert.Equal("no column 7\nnot a number x\n", play.Run("drop 7", "drop x").Replace("\r", ""));
        Assert.Equal(1, Config._GameTrun);
        Assert.All(Game.matrix.Cast<char>(), c => Assert.Equal('N', c));
        play.Run("drop 3");
        Assert.Equal('R', Game.matrix[3, 0]);
    }

    [Fact]
    public void FullBoardReturnsToTheMainWindow()
    {
        using var play = Start();
        play.Run("drop 3");
        // Marking every column full after one drop makes the board count as full; within 0.1
        // seconds the game returns to the main window and resets the heights and cells.
        foreach (var slot in Game._Game._Token) slot.row = 6;
        play.Run("wait 0.1");
        Assert.Equal(GUIWindow.MainWindow, GUIManager.guiManager._GUIWindow);
        Assert.All(Game._Game._Token, slot => Assert.Equal(0, slot.row));
        Assert.Equal('N', Game.matrix[3, 0]);
    }

    [Fact]
    public void GameExitLeavesWithAnEmptyBoard()
    {
        using var play = Start();
        play.Run("drop 3", "click GameExit", "wait 0.1");
        Assert.Equal(GUIWindow.MainWindow, GUIManager.guiManager._GUIWindow);
        Assert.Equal('N', Game.matrix[3, 0]);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Token"));
    }

    [Fact]
    public void CharactersWearTheSavedOutfit()
    {
        using var play = new Play();
        PlayerPrefs.SetString("glass", "glass");
        // The outfit is saved before Restart, so the rebuilt scene starts with it.
        play.Restart();
        play.Run("click Play", "press SinglePlayer");
        var skeleton = Play.Find("Player1").GetComponent<SkeletonAnimation>().skeleton;
        Assert.Equal("def", skeleton.skin);
        Assert.Equal("glass", skeleton.attachments["glass"]);
        Assert.Null(skeleton.attachments["watsh"]);
        // Character 1's own default shoes.
        Assert.Equal("def shoz", skeleton.attachments["L shoz"]);
        Assert.Equal("happy 1", Play.Find("Player1").GetComponent<SkeletonAnimation>().animationName);
    }
}
