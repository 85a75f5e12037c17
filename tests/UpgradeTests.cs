/*
 * Clicks upgrade buttons on saved games and checks levels, gold and display. Each first upgrade
 * costs 50 of 150 gold. The theory rows cover refused upgrades: too little gold, house level 2 at
 * player level 1 despite ample gold, and an earning level already at 30. The click must fail, and
 * calling onClick directly must change nothing. The last test raises house level 10 to 11, which
 * adds House_2 and moves the camera's right limit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpgradeTests : GameTest
{
    [Fact]
    public void HouseUpgradeSpendsItsCost()
    {
        StartSaved(gold: 150);
        Assert.True(Program.Click("HouseLevelUpBtn"));
        Assert.Equal(2, Player.HouseLevel);
        Assert.Equal(100UL, Player.PlayerGolde);
        Assert.Equal("LEVEL2", UI_MainView.Instance.HouseLevelText.text);
        Assert.True(GameObject.Find("Part_2") != null);
        NoExceptions();
    }

    [Fact]
    public void GainUpgradeSpendsItsCost()
    {
        StartSaved(gold: 150);
        Assert.True(Program.Click("GainLevelUpBtn"));
        // One gain upgrade raises both CarRandomLevel and CarRewardLevel.
        Assert.Equal(2, Player.CarRandomLevel);
        Assert.Equal(2, Player.CarRewardLevel);
        Assert.Equal(100UL, Player.PlayerGolde);
        NoExceptions();
    }

    [Theory]
    [InlineData("HouseLevelUpBtn", 1, 1, 49UL, 1)]
    [InlineData("HouseLevelUpBtn", 1, 2, 100000UL, 1)]
    [InlineData("GainLevelUpBtn", 1, 1, 49UL, 1)]
    [InlineData("GainLevelUpBtn", 1, 1, 100000000UL, 30)]
    public void UpgradeAgainstItsRulesChangesNothing(string button, int playerLevel, int houseLevel, ulong gold, int rewardLevel)
    {
        StartSaved(playerLevel, houseLevel, gold, rewardLevel);
        Assert.False(Program.Click(button));
        // Guid and GMTools call the handler whatever the button's state.
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(houseLevel, Player.HouseLevel);
        Assert.Equal(rewardLevel, Player.CarRewardLevel);
        Assert.Equal(gold, Player.PlayerGolde);
        NoExceptions();
    }

    [Fact]
    public void HouseLevelElevenOpensTheSecondHouse()
    {
        StartSaved(playerLevel: 6, houseLevel: 10, gold: 100000);
        float orgX = GameManager._CarmerMgr.MainCameraOrgPos.x;
        Assert.Equal(orgX - 2, GameManager._CarmerMgr.RightMax_PosX, 3);
        Assert.True(Program.Click("HouseLevelUpBtn"));
        // The first dialog click leaves House_2 absent; a second click 0.2 s later and a 1.5 s
        // wait bring House_2 in and close the dialog.
        Program.Wait(1.4f);
        Assert.True(Program.Click("house_Level_up_Dialog"));
        Assert.True(GameObject.Find("House_2") == null);
        Program.Wait(0.2f);
        Assert.True(Program.Click("house_Level_up_Dialog"));
        Program.Wait(1.5f);
        Assert.Equal(11, Player.HouseLevel);
        Assert.True(GameObject.Find("House_2") != null);
        Assert.True(GameObject.Find("house_Level_up_Dialog") == null);
        // The right limit moves from 2 to 13.74 left of the original camera x.
        Assert.Equal(orgX - 13.74f, GameManager._CarmerMgr.RightMax_PosX, 3);
        // Level 21 shows the dialog again, its background back from the closing fade.
        Player.HouseLevel = 20;
        Assert.True(Program.Click("HouseLevelUpBtn"));
        Assert.Equal(0.6f, GameObject.Find("house_Level_up_Dialog").GetComponent<Image>().color.a);
        NoExceptions();
    }
}
