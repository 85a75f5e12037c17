/*
 * Checks the player level-up. At level 1 experience fills in about 60 seconds of play, and only
 * then does the level-up button show. Collecting pays $100, raises PlayerLevel to 2, hides the
 * button and closes the view. The double-button test sets Application.internetReachability first.
 * With a network the collect pays 200; without one a warning dialog shows and the collect pays
 * 100. At level 30 experience stays empty.
 */
using UnityEngine;
using Xunit;

public class PlayerLevelTests : GameTest
{
    [Fact]
    public void ExpFillsThenCollectRaisesTheLevel()
    {
        StartSaved();
        GameObject button = UI_MainView.Instance.TimeLevelUpBtn.gameObject;
        // 59 s leaves the button hidden and 60.1 s shows it, bracketing the fill time.
        Program.Wait(59);
        Assert.False(button.activeSelf);
        Program.Wait(1.1f);
        Assert.True(button.activeSelf);
        Assert.True(Program.Click("TimeLevelUpBtn"));
        Assert.Equal("$100", GameObject.Find("CollectText").GetComponent<UnityEngine.UI.Text>().text);
        ulong gold = Player.PlayerGolde;
        Assert.True(Program.Click("Player_Level_up_View_CollectButton"));
        Assert.Equal(2, Player.PlayerLevel);
        Assert.Equal(gold + 100, Player.PlayerGolde);
        Assert.Equal("2", UI_MainView.Instance.TimeLevelText.text);
        Assert.False(button.activeSelf);
        Assert.True(GameObject.Find("Player_Level_up_View") == null);
        Program.Wait(1);
        // After one second at level 2, the bar is expected to be between 0.005 and 0.01 full.
        Assert.InRange(UI_MainView.Instance.ExpImage.fillAmount, 0.005f, 0.01f);
        NoExceptions();
    }

    [Theory]
    [InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, 200UL)]
    [InlineData(NetworkReachability.NotReachable, 100UL)]
    public void DoubleButtonPaysTwiceAfterTheAd(NetworkReachability net, ulong paid)
    {
        StartSaved();
        Program.Wait(60.1f);
        Assert.True(Program.Click("TimeLevelUpBtn"));
        Application.internetReachability = net;
        Assert.True(Program.Click("DoubButton"));
        PlayerLoop.Frame();
        Assert.Equal(net == NetworkReachability.NotReachable, GameObject.Find("NetWarning_Dialog") != null);
        ulong before = Player.PlayerGolde;
        Assert.True(Program.Click("Player_Level_up_View_CollectButton"));
        Assert.Equal(before + paid, Player.PlayerGolde);
        Assert.Equal(2, Player.PlayerLevel);
        NoExceptions();
    }

    [Fact]
    public void ExpStopsAtTheLastLevel()
    {
        StartSaved(playerLevel: 30);
        Program.Wait(1);
        Assert.Equal(0f, UI_MainView.Instance.ExpImage.fillAmount);
        NoExceptions();
    }
}
