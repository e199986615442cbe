/*
 * Drives the shop through host commands as alice. Her money and score are written into her server
 * record before Restart logs her in, so the header and PlayerPrefs start from those values. Tests
 * click tabs and items, then check panels, button states, PlayerPrefs and the server record.
 */
using UnityEngine;
using Xunit;

// Job 11: the shop.
public class ShopTests
{
    static Play Shop(int money = 500, int score = 0)
    {
        var play = new Play();
        play.Register("alice");
        // Each new Play starts its own empty server, so the registered alice is the only user.
        var user = play.Server.Storage.Users[0];
        (user.money, user.score) = (money, score);
        play.Restart("alice");
        // The wait lets the tool box unfold so its Shop button is shown.
        play.Run("click ToolBoxButton", "wait 1", "click Shop");
        return play;
    }

    static ButtonState State(string item) => Play.Find(item).GetComponent<UIButton>()._ButtonState;

    [Fact]
    public void TabsShowTheirPanels()
    {
        using var play = Shop();
        play.Run("click Coins");
        Assert.True(Play.Find("PanelCoins").activeSelf);
        Assert.DoesNotContain("PanelTokens", string.Join(",", Engine.ActiveObjects));
        play.Run("click Customize");
        Assert.True(Play.Find("PanelCustomize").activeSelf);
        play.Run("click Tokens");
        Assert.True(Play.Find("PanelTokens").activeSelf);
    }

    [Fact]
    public void BoughtTokenAndAccessoryUnlock()
    {
        using var play = Shop();
        play.Run("click Token0", "click Customize", "click watsh");
        Assert.Equal(1, PlayerPrefs.GetInt("Token0"));
        Assert.Equal("watsh", PlayerPrefs.GetString("watsh"));
        Assert.Equal(500, PlayerPrefs.GetInt("money"));

        play.Run("click ShopBack", "click Play", "press SinglePlayer");
        Assert.Equal("watsh", Play.Find("Player1").GetComponent<SkeletonAnimation>().skeleton.attachments["watsh"]);
    }

    [Fact]
    public void CoinPackIsUnpaidUnlessTheStoreSaysPaid()
    {
        using var play = Shop();
        play.Run("click Coins", "click 100Coins");
        // Play's constructor makes the store answer unpaid, so the pack changes money neither
        // locally nor on the server.
        Assert.Equal(500, PlayerPrefs.GetInt("money"));
        Assert.Equal(500, play.Server.Storage.Users[0].money);

        Unibiller.AnswerPaid(true);
        play.Run("click 300Coins");
        // A paid 300Coins pack adds 1500, so 500 becomes 2000 in both places.
        Assert.Equal(2000, PlayerPrefs.GetInt("money"));
        Assert.Equal(2000, play.Server.Storage.Users[0].money);
    }

    [Fact]
    public void ItemsAreLockedByRankAndMoney()
    {
        using var play = Shop(money: 150, score: 100);
        Assert.Equal(ButtonState.Active, State("Token0"));
        Assert.Equal(ButtonState.Disable, State("Token2"));
        // Token2 and Token3 are both disabled, but they differ in whether the first child's sprite
        // shows.
        Assert.False(Play.Find("Token2").transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(ButtonState.Disable, State("Token3"));
        Assert.True(Play.Find("Token3").transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);

        // Money that grows while the shop is shut shows when it opens again.
        Unibiller.AnswerPaid(true);
        // Here the 150 grows to 1650 while the shop is shut, and Token2 is active when the shop
        // opens again.
        play.Run("click Coins", "click 300Coins", "click ShopBack", "click ToolBoxButton", "wait 1", "click Shop", "click Tokens");
        Assert.Equal(ButtonState.Active, State("Token2"));
    }
}
