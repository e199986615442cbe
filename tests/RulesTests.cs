/*
 * Checks the score rules and the board's winner search directly on Config and Game, with no scene
 * or server.
 */
using Xunit;

// The rules the jobs rest on: ranks and rewards by score.
public class RulesTests
{
    [Theory]
    [InlineData(0, 0, 10, -5, 25)]
    [InlineData(350, 2, 150, -50, 75)]
    [InlineData(100000, 5, 9000, -3000, 250)]
    public void RankAndRewardsFollowTheScore(int score, int rank, int win, int lose, int achievement)
    {
        // GetRanks takes the score as text, and the other rules take it as a number; 350 expects
        // rank 2, +150 for a win and -50 for a loss.
        Assert.Equal(rank, Config.GetRanks(score.ToString()));
        Assert.Equal(win, Config.GetMoneyWin(score));
        Assert.Equal(lose, Config.GetMoneyLose(score));
        Assert.Equal(achievement, Config.GetAchievement(score));
    }

    [Fact]
    public void WinnerIsFoundInRowsColumnsAndDiagonals()
    {
        void Set(params (int c, int r, char v)[] cells)
        {
            // Game.matrix is static, so each case first resets all 42 cells to 'N' before placing
            // its own pieces.
            for (int c = 0; c < 7; c++) for (int r = 0; r < 6; r++) Game.matrix[c, r] = 'N';
            foreach (var (c, r, v) in cells) Game.matrix[c, r] = v;
        }
        Set((3, 5, 'R'), (4, 5, 'R'), (5, 5, 'R'), (6, 5, 'R'));
        Assert.Equal('R', Game.GetWinner());
        Set((6, 2, 'B'), (6, 3, 'B'), (6, 4, 'B'), (6, 5, 'B'));
        Assert.Equal('B', Game.GetWinner());
        Set((0, 3, 'R'), (1, 2, 'R'), (2, 1, 'R'), (3, 0, 'R'));
        Assert.Equal('R', Game.GetWinner());
        // Three R followed by a B is not four in a row, and 'N' means no winner.
        Set((0, 0, 'R'), (1, 0, 'R'), (2, 0, 'R'), (3, 0, 'B'));
        Assert.Equal('N', Game.GetWinner());
    }
}
