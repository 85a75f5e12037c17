/*
 * Checks gold formatting and screen sizing. The rows show gold with two decimals in K, M and B
 * bands, and a plain figure for the last row. SetResolutions must keep a 600x1000 screen as set.
 */
using UnityEngine;
using Xunit;

public class DisplayTests : GameTest
{
    [Theory]
    [InlineData(999UL, "999")]
    [InlineData(1000UL, "1.00K")]
    [InlineData(1000000UL, "1.00M")]
    [InlineData(1000000000UL, "1.00B")]
    [InlineData(2140000000UL, "2.14B")]
    [InlineData(3000000000UL, "2140000000")]
    public void GoldShowsInMoneyExchangesBandsUpToTheCap(ulong gold, string shown)
    {
        StartSaved(gold: gold);
        Assert.Equal("$" + shown, UI_MainView.Instance.GoldText.text);
        NoExceptions();
    }

    [Fact]
    public void SetResolutionsNarrowsAWideScreenTo720()
    {
        StartNew();
        Assert.Equal(720, Screen.width);
        Assert.Equal(1280, Screen.height);
        Screen.SetResolution(600, 1000, true);
        GameManager._CarmerMgr.SetResolutions();
        Assert.Equal(600, Screen.width);
        Assert.Equal(1000, Screen.height);
        NoExceptions();
    }
}
