/*
 * Checks car spawning, speed and pay over simulated time. The long test samples SpawnMgr.AllCarDic
 * on each of 5400 frames to collect lanes and model names. It also sums every money text that
 * newly appears under the pool, so that total can be compared with the player's gold gain. The
 * other tests set SpawnMgr's 100% flags to make spawns and gold cars predictable, and the helpers
 * NextCarCash and AssertPace read the newest car or every live car.
 */
using System.Collections.Generic;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarTests : GameTest
{
    [Fact]
    public void CarsDriveBothLanesAtEachHousePayWhatTheirTextsSayAndLeave()
    {
        StartSaved(houseLevel: 21);
        Transform pool = GameObject.Find("PoolMgr").transform;
        HashSet<PathManager> lanes = new HashSet<PathManager>();
        HashSet<string> models = new HashSet<string>();
        // Holds the previous frame's money texts. With Except, only texts that appeared this frame
        // are added: with A and B last frame and A, B and C now, only C is counted.
        AutoDestoryMoneyText[] shown = new AutoDestoryMoneyText[0];
        ulong gold = Player.PlayerGolde;
        ulong texts = 0;
        for (int frame = 0; frame < 90 * 60; frame++)
        {
            PlayerLoop.Frame();
            foreach (splineMove car in SpawnMgr.AllCarDic.Values)
            {
                lanes.Add(car.pathContainer);
                models.Add(car.name);
            }
            AutoDestoryMoneyText[] now = pool.GetComponentsInChildren<AutoDestoryMoneyText>();
            foreach (AutoDestoryMoneyText text in now.Except(shown))
            {
                // The first Text child carries the amount as "+N"; trimming the plus lets
                // ulong.Parse read it.
                texts += ulong.Parse(text.GetComponentsInChildren<Text>()[0].text.TrimStart('+'));
            }
            shown = now;
        }
        Assert.Equal(6, lanes.Count);
        Assert.True(texts > 0);
        Assert.Equal(gold + texts, Player.PlayerGolde);
        Assert.Equal(9, models.Count(name => name.StartsWith("Car_")));
        // Cars that reached a lane's end are gone: only the few still driving remain.
        Assert.Equal(SpawnMgr.AllCarDic.Count, pool.GetComponentsInChildren<Car>().Length);
        // CarID grows with each spawn, so a value above four times the live count shows that most
        // cars were removed.
        Assert.True(SpawnMgr.AllCarDic.Count * 4 < SpawnMgr.CarID);
        NoExceptions();
    }

    [Theory]
    [InlineData(false, 20)]
    [InlineData(true, 0)]
    public void HundredPercentSpawnsOnBothLanesEveryTickAndZeroWins(bool zero, int cars)
    {
        StartSaved();
        SpawnMgr.Is100GenCar = true;
        SpawnMgr.IsZeroGenCar = zero;
        // The first tick rolled before the flags were set.
        PlayerLoop.Run(3.1f);
        // Read after the 3.1 s run, so the 30-second window counts only ticks rolled under the new
        // flags.
        int first = SpawnMgr.CarID;
        PlayerLoop.Run(30);
        Assert.Equal(cars, SpawnMgr.CarID - first);
        NoExceptions();
    }

    [Fact]
    public void TappingAHouseHalvesThePathTimeForHalfASecond()
    {
        StartSaved();
        SpawnMgr.Is100GenCar = true;
        PlayerLoop.Run(4);
        Assert.True(Program.Tap("House_1"));
        // Every live car must run at half its CarSpeed; at 0.4 s after the tap it still does, and
        // by 0.6 s it is back to full speed.
        AssertPace(0.5f);
        PlayerLoop.Run(0.4f);
        AssertPace(0.5f);
        PlayerLoop.Run(0.2f);
        AssertPace(1);
        NoExceptions();
    }

    // 100% pop-up: every car pays CarReward 5 + 2 and PopReward 2 + 1 at house and earning level 1.
    [Theory]
    [InlineData(false, false, 60, 20, 10)]
    [InlineData(true, false, 180, 20, 10)]
    [InlineData(false, true, 60, 50, 30)]
    public void TappedGoldCarDoublesPayForItsTimeThenGoldCarsComeAgain(bool doubled, bool threeTimes, int seconds, int during, int after)
    {
        StartSaved();
        SpawnMgr.Is100PopUp = true;
        SpawnMgr.IsThreeTimeGold = threeTimes;
        PlayerLoop.Run(20);
        Assert.Null(GameObject.Find("Gold(Clone)"));
        // The 20-30 s countdown, then the next 3 s spawn tick.
        RunUntil(() => GameObject.Find("Gold(Clone)") != null, 13);
        Assert.True(Program.Tap("Gold(Clone)"));
        Assert.NotNull(GameObject.Find("Gold_car_Dialog"));
        if (doubled)
        {
            Assert.True(Program.Click("DoubleButton"));
            PlayerLoop.Frame();
        }
        Assert.True(Program.Click("Gold_car_Dialog_CollectButton"));
        PlayerLoop.Frame();
        float start = Time.time;
        Assert.Equal(during, NextCarCash());
        // Bounded by seconds + 1, so a period that runs over fails here, and its length is
        // asserted to within 0.1 s.
        RunUntil(() => !SpawnMgr.IsGoldCarClick, seconds + 1);
        Assert.Equal(seconds, Time.time - start, 0.1);
        Assert.Equal(after, NextCarCash());
        RunUntil(() => GameObject.Find("Gold(Clone)") != null, 34);
        // Shown again, the dialog's background is back from its closing fade.
        Assert.True(Program.Tap("Gold(Clone)"));
        Assert.Equal(0.6f, GameObject.Find("Gold_car_Dialog").GetComponent<Image>().color.a);
        NoExceptions();
    }

    /// <summary>
    /// Waits up to one spawn tick for CarID to rise, then reads the car stored under that new ID.
    /// This relies on AllCarDic being keyed by CarID.
    /// </summary>
    private static int NextCarCash()
    {
        int id = SpawnMgr.CarID;
        RunUntil(() => SpawnMgr.CarID > id, 3.1f);
        return SpawnMgr.AllCarDic[SpawnMgr.CarID].GetComponent<Car>().CarCash;
    }

    private static void AssertPace(float part)
    {
        // Checked first, because Assert.All would pass on an empty dictionary.
        Assert.NotEmpty(SpawnMgr.AllCarDic);
        Assert.All(SpawnMgr.AllCarDic.Values, car => Assert.Equal(part, car.speed / car.GetComponent<Car>().CarSpeed));
    }
}
