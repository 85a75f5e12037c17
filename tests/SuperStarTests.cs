/*
 * Checks the super-star button, which appears after 60 seconds of play. Going through both collect
 * states pays the star's gold and shows the star car. Declining, or collecting with no network,
 * pays nothing, and the button hides and comes back about a minute later. Player.Bonus reads 1
 * once the dialog opens.
 */
using UnityEngine;
using Xunit;

public class SuperStarTests : GameTest
{
    [Fact]
    public void CollectWithAnAdThenCollectPaysTheStar()
    {
        StartSaved();
        GameObject button = UI_MainView.Instance.SuperStarBtn.gameObject;
        Program.Wait(59.9f);
        Assert.False(button.activeSelf);
        Program.Wait(0.2f);
        Assert.True(Program.Click("SuperStarBtn"));
        Assert.Equal(1, Player.Bonus);
        Assert.True(Program.Click("State_01_CollectBtn"));
        PlayerLoop.Frame();
        Assert.True(GameObject.Find("State_02") != null);
        ulong gold = Player.PlayerGolde;
        Assert.True(Program.Click("State_02_CollectBtn"));
        // Ratio 1 x level_gold 100 x (110 - house level 1) / 100
        Assert.Equal(gold + 109, Player.PlayerGolde);
        // The star car shows only after the second collect has paid.
        Assert.True(UI_MainView.Instance.SuperStarCar.activeSelf);
        NoExceptions();
    }

    [Theory]
    [InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, "Super_star_Dialog")]
    [InlineData(NetworkReachability.NotReachable, "State_01_CollectBtn")]
    public void DeclineOrNoNetworkPaysNothingAndSchedulesTheNext(NetworkReachability net, string click)
    {
        StartSaved();
        Program.Wait(60.1f);
        Assert.True(Program.Click("SuperStarBtn"));
        Application.internetReachability = net;
        ulong gold = Player.PlayerGolde;
        Assert.True(Program.Click(click));
        Program.Wait(0.6f);
        // Cars may pay meanwhile, but not the star's 109.
        Assert.InRange(Player.PlayerGolde - gold, 0UL, 108UL);
        Assert.True(GameObject.Find("Super_star_Dialog") == null);
        // The warning dialog shows only on the no-network row, and 2.5 s later it has closed.
        Assert.Equal(net == NetworkReachability.NotReachable, GameObject.Find("NetWarning_Dialog") != null);
        Program.Wait(2.5f);
        Assert.True(GameObject.Find("NetWarning_Dialog") == null);
        Assert.False(UI_MainView.Instance.SuperStarBtn.gameObject.activeSelf);
        // 58 more seconds brings the button back, about 61 s after the first click.
        Program.Wait(58);
        Assert.True(UI_MainView.Instance.SuperStarBtn.gameObject.activeSelf);
        NoExceptions();
    }
}
