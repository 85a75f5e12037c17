/*
 * A fresh start must give level 1, 150 gold and house level 1, with the main view and the first
 * guide panel up and no offline dialog. Those values and PlayDay 1 must already be in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartShowsTheMainViewTheGuideAndSaves()
    {
        StartNew();
        Assert.Equal(1, Player.PlayerLevel);
        Assert.Equal(150UL, Player.PlayerGolde);
        Assert.Equal(1, Player.HouseLevel);
        Assert.Equal("$150", UI_MainView.Instance.GoldText.text);
        Assert.True(GameObject.Find("MainView") != null);
        Assert.True(GameObject.Find("Guid_01") != null);
        Assert.True(GameObject.Find("Offline_Dialog") == null);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal("150", PlayerPrefs.GetString("PlayerGolde"));
        Assert.Equal(1, PlayerPrefs.GetInt("HouseLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayDay"));
        NoExceptions();
    }
}
