using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads scene "Main" as the example does, after clearing what survives a scene load, and drives it
/// with the stand-in's player loop.
/// </summary>
public abstract class GameTest
{
    protected static PlayerData Player
    {
        get { return GameManager._DataMgr._PlayerData; }
    }

    /// <summary>A first run: no saved data.</summary>
    protected static void StartNew(int seed = 1)
    {
        Load(seed);
    }

    /// <summary>A saved game last saved lastLogin ago (now when not given).</summary>
    protected static void StartSaved(int playerLevel = 1, int houseLevel = 1, ulong gold = 150, int carRewardLevel = 1, TimeSpan lastLogin = default(TimeSpan), int seed = 1)
    {
        Load(seed, () =>
        {
            DateTime last = DateTime.Now - lastLogin;
            PlayerPrefs.SetInt("PlayerLevel", playerLevel);
            PlayerPrefs.SetFloat("PlayerExp", 0);
            PlayerPrefs.SetString("PlayerGolde", gold.ToString());
            PlayerPrefs.SetString("LastLoginTime", string.Format("{0}_{1}_{2}_{3}_{4}_{5}", last.Year, last.Month, last.Day, last.Hour, last.Minute, last.Second));
            PlayerPrefs.SetInt("HouseLevel", houseLevel);
            foreach (string key in new[] { "CarTimeLevel", "CarSpeedLevel", "CarRandomLevel", "PopRandomLevel", "PopReawdLevel", "OfflineLevel", "PlayDay" })
            {
                PlayerPrefs.SetInt(key, 1);
            }
            PlayerPrefs.SetInt("CarRewardLevel", carRewardLevel);
            PlayerPrefs.SetInt("CoinSpend", 0);
            PlayerPrefs.SetInt("PlayTime", 0);
            PlayerPrefs.SetInt("Bonus", 0);
        });
    }

    private static void Load(int seed, Action prefs = null)
    {
        DataMgr.HouseDic.Clear();
        DataMgr.LevelDic.Clear();
        DataMgr.ExpDic.Clear();
        DataMgr.HouseDescDic.Clear();
        DataMgr.SuperStarDic.Clear();
        SpawnMgr.CarID = 0;
        SpawnMgr.AllCarDic.Clear();
        SpawnMgr.GoldCarList.Clear();
        SpawnMgr.Is100GenCar = SpawnMgr.IsZeroGenCar = SpawnMgr.IsTouch = SpawnMgr.Is100PopUp = false;
        SpawnMgr.IsThreeTimeGold = SpawnMgr.IsCarTimeHalf = SpawnMgr.IsHouseClick = SpawnMgr.IsGoldCarClick = false;
        SpawnMgr.IsGenGoldCar = true;
        SpawnMgr.GoldCarContinusTimes = 0;
        PlayerPrefs.DeleteAll();
        if (prefs != null)
        {
            prefs();
        }
        UnityEngine.Random.InitState(seed);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Screen.SetResolution(1080, 1920, true);
        Debug.Exceptions.Clear();
        Debug.Messages.Clear();
        MainScene.Register();
        SceneManager.LoadScene("Main");
        // Start, then StartGame once the tables are loaded.
        PlayerLoop.Frame();
        PlayerLoop.Frame();
    }

    /// <summary>Runs frames until the condition holds; fails after maxSeconds of game time.</summary>
    protected static void RunUntil(Func<bool> condition, float maxSeconds)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < maxSeconds * 60, "timed out");
            PlayerLoop.Frame();
        }
    }

    /// <summary>Every test ends here: the game threw nothing.</summary>
    protected static void NoExceptions()
    {
        Assert.Empty(Debug.Exceptions);
    }
}
