/*
 * Counts logged "SendAddedProperty playtime" messages. They must show one report at start together
 * with the three level properties, none more by 178 seconds, and a second report by 181.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ReportTests : GameTest
{
    private static int Reports()
    {
        return Debug.Messages.Count(m => m.StartsWith("SendAddedProperty playtime "));
    }

    [Fact]
    public void ReportsAtStartAndEvery180Seconds()
    {
        StartSaved(playerLevel: 4, houseLevel: 6, carRewardLevel: 3);
        Assert.Equal(1, Reports());
        Assert.Contains("SendAddedProperty level_game 4", Debug.Messages);
        Assert.Contains("SendAddedProperty level_restaurant 6", Debug.Messages);
        Assert.Contains("SendAddedProperty level_earning 3", Debug.Messages);
        PlayerLoop.Run(178);
        Assert.Equal(1, Reports());
        RunUntil(() => Reports() == 2, 3);
        NoExceptions();
    }
}
