/*
 * Recomputes the offline reward from the data tables and compares it with what the offline dialog
 * shows and pays. The offline time comes from the last login set through StartSaved. Two hours or
 * more read as 7200 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResumeTests : GameTest
{
    // The tier rule of UI_OffineDialog, from the tables.
    private static int Offline(int houseLevel, float time)
    {
        DataMgr data = GameManager._DataMgr;
        float bonus = 1 + data.GetLevelData(Player.OfflineLevel).Offline_Gold_Property;
        int total = 0;
        // Sums tiers of ten house levels, each earning for the whole time. Each tier makes time /
        // car-time trips, paying the car reward plus the pop reward times the pop chance, scaled
        // by the car chance and the offline-level bonus. At house level 13 the tiers are 10 and
        // 13; at 5 there is one tier. Each tier is truncated to int before it is added.
        for (int top = 10; ; top += 10)
        {
            int level = Math.Min(top, houseLevel);
            HouseData h = data.GetHouseData(level);
            LevelData l = data.GetLevelData(level);
            float random = h.CarRandom + l.CarRandom_Property;
            total += (int)((time / (h.CarTime + l.CarTime_Property)) * ((h.CarReward + l.CarRewar_Property) * random + (h.PopReward + l.PopReward_Property) * (h.PopRandom + l.PopRando_Property) * random) * bonus);
            if (level == houseLevel)
            {
                return total;
            }
        }
    }

    private static void AssertShown(int money)
    {
        GameObject dialog = GameObject.Find("Offline_Dialog");
        Assert.True(dialog != null);
        Assert.Equal("$" + GameManager.Instance.MoneyExchange(money), dialog.GetComponent<UI_OffineDialog>().MoneyText.text);
    }

    private static void Collect(ulong gold, int money)
    {
        Assert.True(Program.Click("Offline_Dialog_CollectButton"));
        Assert.Equal(gold + (ulong)money, Player.PlayerGolde);
    }

    [Fact]
    public void AnHourAwayShowsTheTierAmountAndCollectAddsIt()
    {
        StartSaved(playerLevel: 3, houseLevel: 13, gold: 1000, lastLogin: TimeSpan.FromHours(1));
        int time = GameManager._DataMgr.PlayerOffNetTime;
        // The clock may pass a second while the scene loads.
        Assert.InRange(time, 3600, 3601);
        AssertShown(Offline(13, time));
        Assert.True(GameObject.Find("Guid") == null);
        Collect(1000, Offline(13, time));
        NoExceptions();
    }

    [Theory]
    [InlineData(false, 20)]
    [InlineData(true, 7)]
    public void TwoHoursOrMorePayAsTwoAndANewDateAddsAPlayDay(bool monthBack, int houseLevel)
    {
        DateTime now = DateTime.Now;
        // A month back and one day back both exceed two hours and fall on another date. The test
        // expects both to read as 7200 seconds and to raise PlayDay to 2.
        StartSaved(houseLevel: houseLevel, lastLogin: monthBack ? now - now.AddMonths(-1) : TimeSpan.FromDays(1));
        Assert.Equal(7200, GameManager._DataMgr.PlayerOffNetTime);
        Assert.Equal(2, Player.PlayDay);
        AssertShown(Offline(houseLevel, 7200));
        NoExceptions();
    }

    [Fact]
    public void DoubleCollectPaysTwiceAndASecondDialogShowsOnlyItsOwn()
    {
        StartSaved(houseLevel: 5, lastLogin: TimeSpan.FromHours(1));
        // Computed once, because the doubled dialog uses the same offline time.
        int money = Offline(5, GameManager._DataMgr.PlayerOffNetTime);
        Assert.True(Program.Click("DoubleCollectButton"));
        PlayerLoop.Frame();
        AssertShown(money * 2);
        Collect(150, money * 2);
        PlayerLoop.Run(1);
        // Nothing in this build raises the offline level; a higher one adds its bonus.
        Player.OfflineLevel = 5;
        GameManager._UiPanelManager.ShowUI(UiId.Offline_Dialog, "3600");
        AssertShown(Offline(5, 3600));
        // Alpha 0.6 shows the reopened dialog's background is back after the first dialog's
        // closing fade.
        Assert.Equal(0.6f, GameObject.Find("Offline_Dialog").GetComponent<Image>().color.a);
        Collect(Player.PlayerGolde, Offline(5, 3600));
        NoExceptions();
    }
}
