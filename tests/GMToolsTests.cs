/*
 * Clicks each debug button by name on a saved game. It then compares the player level, its
 * on-screen text, the house level and gold with the row's values. Some rows check the floor: going
 * down from level 1, or ten down from 5, lands on 1. ResetPlayerData gives the new-player values
 * seen in StartTests.
 */
using UnityEngine;
using Xunit;

public class GMToolsTests : GameTest
{
    [Theory]
    [InlineData("ResetPlayerData", 5, 3, 0UL, 1, 1, 150UL)]
    [InlineData("Add_1_TimeLevel", 5, 1, 0UL, 6, 1, 0UL)]
    [InlineData("Add_10_TimeLevel", 5, 1, 0UL, 15, 1, 0UL)]
    [InlineData("M_1_TimeLevel", 5, 1, 0UL, 4, 1, 0UL)]
    [InlineData("M_1_TimeLevel", 1, 1, 0UL, 1, 1, 0UL)]
    [InlineData("M_10_TimeLevel", 15, 1, 0UL, 5, 1, 0UL)]
    [InlineData("M_10_TimeLevel", 5, 1, 0UL, 1, 1, 0UL)]
    [InlineData("InfiGole", 5, 1, 0UL, 5, 1, 15000000UL)]
    [InlineData("Add_1_HouseLevel", 5, 3, 0UL, 5, 4, 0UL)]
    public void EachButtonDoesWhatItsMethodSays(string button, int level, int house, ulong gold, int newLevel, int newHouse, ulong newGold)
    {
        StartSaved(level, house, gold);
        Assert.True(Program.Click(button));
        // Two frames run before the asserts, so the click's effects and the level text have time
        // to update.
        PlayerLoop.Frame();
        PlayerLoop.Frame();
        Assert.Equal(newLevel, Player.PlayerLevel);
        Assert.Equal(newLevel.ToString(), UI_MainView.Instance.TimeLevelText.text);
        Assert.Equal(newHouse, Player.HouseLevel);
        Assert.Equal(newGold, Player.PlayerGolde);
        NoExceptions();
    }
}
