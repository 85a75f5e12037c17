/*
 * Loads and holds the game's data: the player's progress from PlayerPrefs, plus the house, level,
 * experience, house description and star tables from JSON assets and the house position list from
 * a text asset under Resources/Data. ReadAllData starts one coroutine per source. Each coroutine
 * does all its work before its only yield, so every table is filled and every ready flag set
 * before ReadAllData returns. The tables are static dictionaries keyed by ID, read through lookup
 * methods that log and return null or -1 on a missing key. SavePlayerData writes the player fields
 * back with the exit time, and the next ReadPlayerData turns that time into capped offline
 * seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class DataMgr : MonoBehaviour
{
    /// <summary>
    /// Seconds the player was away between the saved exit time and this load, capped at 7200, and
    /// left at 0 on a first run. GameManager shows the offline dialog when this reaches 180.
    /// </summary>
    [HideInInspector]
    public int PlayerOffNetTime;

    /// <summary>
    /// Each ready flag is set by its read coroutine once that source has been handled. GameManager
    /// waits for all seven before building the scene.
    /// </summary>
    [HideInInspector]
    public bool IsPlayerDataReady;
    [HideInInspector]
    public bool IsHouseDataReady;
    [HideInInspector]
    public bool IsLevelDataReady;
    [HideInInspector]
    public bool IsPlayExpDataReady;
    [HideInInspector]
    public bool IsHouseDescDataReady;
    [HideInInspector]
    public bool IsSuperStarDataReady;
    [HideInInspector]
    public bool IsHouseAnimDataReady;


    /// <summary>
    /// Live player state, filled by ReadPlayerData or InitPlayerData and written to PlayerPrefs by
    /// SavePlayerData.
    /// </summary>
    [HideInInspector]
    public PlayerData _PlayerData = new PlayerData();

    /// <summary>
    /// GameManager replaces this with a field-by-field copy of _PlayerData at startup and sends it
    /// in analytics batches, zeroing most fields after each send. Changing it does not change
    /// _PlayerData.
    /// </summary>
    [HideInInspector]
    public PlayerData _AddPlayerData = new PlayerData();

    /// <summary>
    /// The tables are static, so they outlive any one DataMgr instance. Dictionary.Add throws on a
    /// repeated ID, so each table can be filled only once per run.
    /// </summary>
    public static Dictionary<int, HouseData> HouseDic = new Dictionary<int, HouseData>(101);
    public static Dictionary<int, LevelData> LevelDic = new Dictionary<int, LevelData>(101);
    public static Dictionary<int, PlayerExpData> ExpDic = new Dictionary<int, PlayerExpData>(101);
    public static Dictionary<int, HouseDescData> HouseDescDic = new Dictionary<int, HouseDescData>();
    public static Dictionary<int, SuprerStar> SuperStarDic = new Dictionary<int, SuprerStar>();//明星对应的数据

    /// <summary>
    /// Parts of the exit time, written only by SavePlayerData to build LastLoginTime.
    /// </summary>
    private int tempCurYear;
    private int tempCurMonth;
    private int tempCurDay;
    private int tempCurHour;
    private int tempCurMin;
    private int tempCurSec;

    private List<int> SuperStarIDList;//房子等级可以解锁的明星ID

    /// <summary>
    /// Set by GetCurHouseMoveSpeed just before GetCurHouseSpeed reads it; GetCurHouseSpeed depends
    /// on that order.
    /// </summary>
    private PlayerData _TempPlayerDate;


    /// <summary>
    /// The start order of these coroutines does not matter, since each one runs up to its yield
    /// inside its StartCoroutine call. ReadHosueAnimPosData does need GameManager._HouseMgr to be
    /// set already.
    /// </summary>
    public void ReadAllData()
    {
        StartCoroutine(ReadPlayerData());
        StartCoroutine(ReadHouseData());
        StartCoroutine(ReadLevelData());
        StartCoroutine(ReadPlayerExpData());
        StartCoroutine(ReadHouseDescData());
        StartCoroutine(ReadSuperStarData());
        StartCoroutine(ReadHosueAnimPosData());
    }

    //读取玩家数据
    IEnumerator ReadPlayerData()
    {
        // The parts are rebuilt into a string and parsed below, so CurTime has whole-second
        // precision, the same as the saved LastLoginTime it is compared with.
        int CurYear = DateTime.Now.Year;
        int CurMonth = DateTime.Now.Month;
        int CurDay = DateTime.Now.Day;
        int CurHour = DateTime.Now.Hour;
        int CurMin = DateTime.Now.Minute;
        int CurSec = DateTime.Now.Second;

        //如果之前有登录过游戏
        if (PlayerPrefs.HasKey("PlayerLevel"))
        {
            _PlayerData.PlayerLevel = PlayerPrefs.GetInt("PlayerLevel");
            _PlayerData.PlayerExp = PlayerPrefs.GetFloat("PlayerExp");
            // Gold is saved as a string because PlayerPrefs stores only int, float and string, and
            // a ulong does not fit an int.
            _PlayerData.PlayerGolde = ulong.Parse(PlayerPrefs.GetString("PlayerGolde"));
            _PlayerData.LastLoginTime = PlayerPrefs.GetString("LastLoginTime");
            _PlayerData.HouseLevel = PlayerPrefs.GetInt("HouseLevel");
            _PlayerData.CarTimeLevel = PlayerPrefs.GetInt("CarTimeLevel");
            _PlayerData.CarSpeedLevel = PlayerPrefs.GetInt("CarSpeedLevel");
            _PlayerData.CarRandomLevel = PlayerPrefs.GetInt("CarRandomLevel");
            _PlayerData.CarRewardLevel = PlayerPrefs.GetInt("CarRewardLevel");
            _PlayerData.PopRandomLevel = PlayerPrefs.GetInt("PopRandomLevel");
            _PlayerData.PopReawdLevel = PlayerPrefs.GetInt("PopReawdLevel");
            _PlayerData.OfflineLevel = PlayerPrefs.GetInt("OfflineLevel");

            _PlayerData.CoinSpend = PlayerPrefs.GetInt("CoinSpend");
            _PlayerData.PlayDay = PlayerPrefs.GetInt("PlayDay");
            _PlayerData.PlayTime = PlayerPrefs.GetInt("PlayTime");
            _PlayerData.Bonus = PlayerPrefs.GetInt("Bonus");



            DateTime CurTime = DateTime.Parse(string.Format("{0}-{1}-{2} {3}:{4}:{5}", CurYear, CurMonth, CurDay, CurHour, CurMin, CurSec));
            // LastLoginTime uses the underscore form year_month_day_hour_min_sec written by
            // SavePlayerData and OnApplicationPause. Its six parts are rejoined here in a form
            // DateTime.Parse reads.
            string[] _LastTimeSplit = _PlayerData.LastLoginTime.Split(new char[] { '_' },
               StringSplitOptions.RemoveEmptyEntries);
            DateTime LastTime = DateTime.Parse(string.Format("{0}-{1}-{2} {3}:{4}:{5}", _LastTimeSplit[0], _LastTimeSplit[1], _LastTimeSplit[2], _LastTimeSplit[3], _LastTimeSplit[4], _LastTimeSplit[5]));

            TimeSpan Elapsed = CurTime.Subtract(LastTime);

            DebugMgr.LogMessage("玩家离线时间：" + Elapsed.Days + "天" + Elapsed.Hours + "小时" + Elapsed.Minutes + "分钟" + Elapsed.Seconds + "秒");
            // Away time is capped at two hours. In the else branch Hours is enough, because a span
            // under two hours has no days. For example, 1 h 30 min 15 s gives 3600 + 1800 + 15 =
            // 5415 seconds.
            if (Elapsed.TotalHours >= 2)
            {
                PlayerOffNetTime = 3600 * 2;
            }
            else
            {
                PlayerOffNetTime = Elapsed.Hours * 60 * 60 + Elapsed.Minutes * 60 + Elapsed.Seconds;
            }

            // PlayDay rises at most once per load, and only when the calendar date has changed.
            // The year and month are compared first so that the same day number in different
            // months or years, such as 5 March and 5 April, still counts as a new day.
            if (CurTime.Year != LastTime.Year || CurTime.Month != LastTime.Month)
            {
                _PlayerData.PlayDay += 1;
            }
            else
            {
                if (CurTime.Day != LastTime.Day)
                {
                    _PlayerData.PlayDay += 1;
                }
            }


        }
        else//第一次进来
        {
            // On a first run the defaults are level 1, 0 exp, 150 gold and the current time as
            // last login. Every upgrade level is 1, with no coins spent, play day 1, zero play
            // time and bonus 0. PlayerOffNetTime stays 0.
            InitPlayerData(1, 0, 150, string.Format("{0}_{1}_{2}_{3}_{4}_{5}", CurYear, CurMonth, CurDay, CurHour, CurMin, CurSec),
                1, 1, 1, 1, 1, 1, 1, 1, 0, 1, 0, 0);

        }

        // Set whether or not save data existed.
        IsPlayerDataReady = true;

        yield return null;
    }
    /// <summary>
    /// 初始化玩家数据
    /// </summary>
    /// <param name="playerLevel">玩家当前等级</param>
    /// <param name="playerExp">玩家当前经验</param>
    /// <param name="playerGold">玩家当前金币</param>
    /// <param name="lastLoginTime">上一次登录时间</param>
    /// <param name="houseLevel">房子等级</param>
    /// <param name="carTimeLevel">car出现间隔时间等级</param>
    /// <param name="carSpeedLevel">car移动速度等级</param>
    /// <param name="carRandomLevel">car出现概率等级</param>
    /// <param name="carRewardLevel">car奖励等级</param>
    /// <param name="popRandomLevel">pop出现概率等级</param>
    /// <param name="popReawdLevel">pop奖励等级</param>
    /// <param name="offlineLevel">离线奖励等级</param>
    /// <param name="coinSpend">玩家花费金币次数</param>
    /// <param name="playDay">玩家登录天数</param>
    /// <param name="playTime">玩家登录时间（秒）</param>
    /// <param name="bonus">分享奖励有没有领取</param>
    public void InitPlayerData(int playerLevel, float playerExp, int playerGold, string lastLoginTime,
       int houseLevel, int carTimeLevel, int carSpeedLevel, int carRandomLevel, int carRewardLevel, int popRandomLevel, int popReawdLevel, int offlineLevel, int coinSpend, int playDay, int playTime, int bonus)
    {
        // Writes every field of _PlayerData in place. Nothing reaches PlayerPrefs until
        // SavePlayerData runs.
        _PlayerData.PlayerLevel = playerLevel;
        _PlayerData.PlayerExp = playerExp;
        _PlayerData.PlayerGolde = (ulong)playerGold;
        _PlayerData.LastLoginTime = lastLoginTime;
        _PlayerData.HouseLevel = houseLevel;
        _PlayerData.CarTimeLevel = carTimeLevel;
        _PlayerData.CarSpeedLevel = carSpeedLevel;
        _PlayerData.CarRandomLevel = carRandomLevel;
        _PlayerData.CarRewardLevel = carRewardLevel;
        _PlayerData.PopRandomLevel = popRandomLevel;
        _PlayerData.PopReawdLevel = popReawdLevel;
        _PlayerData.OfflineLevel = offlineLevel;
        _PlayerData.CoinSpend = coinSpend;
        _PlayerData.PlayDay = playDay;
        _PlayerData.PlayTime = playTime;
        _PlayerData.Bonus = bonus;


    }

    /// <summary>
    /// 保存玩家相关数据
    /// </summary>
    public void SavePlayerData()
    {
        // Calls the main view's SetPlayerExp before the fields are saved, and skips it when no
        // main view instance exists yet.
        if (UI_MainView.Instance)
        {
            UI_MainView.Instance.SetPlayerExp();
        }
        //save:记录退出的时间
        tempCurYear = DateTime.Now.Year;
        tempCurMonth = DateTime.Now.Month;
        tempCurDay = DateTime.Now.Day;
        tempCurHour = DateTime.Now.Hour;
        tempCurMin = DateTime.Now.Minute;
        tempCurSec = DateTime.Now.Second;
        // Parts are written without zero padding, so hour 9 is stored as 9. ReadPlayerData splits
        // this string on '_', so the two formats must stay in step.
        _PlayerData.LastLoginTime = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", tempCurYear, tempCurMonth, tempCurDay, tempCurHour, tempCurMin, tempCurSec);



        PlayerPrefs.SetInt("PlayerLevel", _PlayerData.PlayerLevel);
        PlayerPrefs.SetFloat("PlayerExp", _PlayerData.PlayerExp);
        PlayerPrefs.SetString("PlayerGolde", _PlayerData.PlayerGolde.ToString());
        PlayerPrefs.SetString("LastLoginTime", _PlayerData.LastLoginTime);

        PlayerPrefs.SetInt("HouseLevel", _PlayerData.HouseLevel);
        PlayerPrefs.SetInt("CarTimeLevel", _PlayerData.CarTimeLevel);
        PlayerPrefs.SetInt("CarSpeedLevel", _PlayerData.CarSpeedLevel);
        PlayerPrefs.SetInt("CarRandomLevel", _PlayerData.CarRandomLevel);
        PlayerPrefs.SetInt("CarRewardLevel", _PlayerData.CarRewardLevel);
        PlayerPrefs.SetInt("PopRandomLevel", _PlayerData.PopRandomLevel);
        PlayerPrefs.SetInt("PopReawdLevel", _PlayerData.PopReawdLevel);
        PlayerPrefs.SetInt("OfflineLevel", _PlayerData.OfflineLevel);

        PlayerPrefs.SetInt("CoinSpend", _PlayerData.CoinSpend);
        PlayerPrefs.SetInt("PlayDay", _PlayerData.PlayDay);
        PlayerPrefs.SetInt("PlayTime", _PlayerData.PlayTime);
        PlayerPrefs.SetInt("Bonus", _PlayerData.Bonus);

        // Writes the changed prefs to disk now, rather than waiting for the application to quit.
        PlayerPrefs.Save();

        DebugMgr.LogMessage("保存玩家数据");
    }




    //读取HouseTxt数据
    IEnumerator ReadHouseData()
    {
        // Expects a JSON array of objects. Float fields go through ToString so that both integer
        // and decimal JSON values parse, while fields read with an (int) cast must be JSON
        // integers.
        TextAsset textAsset = Resources.Load("Data/House") as TextAsset;
        JsonData data = JsonMapper.ToObject(textAsset.text);


        for (int i = 0; i < data.Count; i++)
        {
            HouseData tempData = new HouseData();
            tempData.ID = (int)data[i]["ID"];
            tempData.Level = (int)data[i]["Level"];

            tempData.CarTime = float.Parse(data[i]["CarTime"].ToString());
            tempData.CarSpeedTime = float.Parse(data[i]["CarSpeedTime"].ToString());

            tempData.CarRandom = float.Parse(data[i]["CarRandom"].ToString());
            tempData.CarReward = float.Parse(data[i]["CarReward"].ToString());

            tempData.PopRandom = float.Parse(data[i]["PopRandom"].ToString());
            tempData.PopReward = float.Parse(data[i]["PopReward"].ToString());

            // Keyed by ID. The lookups elsewhere pass house level values as this ID.
            HouseDic.Add(tempData.ID, tempData);

        }
        // The text asset is released once parsed, since the dictionary now holds every value that
        // is used.
        Resources.UnloadAsset(textAsset);

        IsHouseDataReady = true;
        yield return null;
    }

    //Leveltxt数据
    IEnumerator ReadLevelData()
    {
        // Follows the same pattern as ReadHouseData, keyed by level ID. Fields read with (int)
        // must be JSON integers.
        TextAsset textAsset = Resources.Load("Data/Level") as TextAsset;
        JsonData data = JsonMapper.ToObject(textAsset.text);


        for (int i = 0; i < data.Count; i++)
        {
            LevelData tempData = new LevelData();
            tempData.ID = (int)data[i]["ID"];
            tempData.TotalLevel_Gold = (int)data[i]["TotalLevel_Gold"];

            tempData.Car_SpeedTime = float.Parse(data[i]["Car_SpeedTime"].ToString());

            tempData.CarTime_Gold = (int)data[i]["CarTime_Gold"];
            tempData.CarTime_Property = float.Parse(data[i]["CarTime_Property"].ToString());

            tempData.CarRandom_Gold = (int)data[i]["CarRandom_Gold"];
            tempData.CarRandom_Property = float.Parse(data[i]["CarRandom_Property"].ToString());

            tempData.CarReward_Gold = (int)data[i]["CarReward_Gold"];
            tempData.CarRewar_Property = (int)data[i]["CarRewar_Property"];

            tempData.PopRandom_Gold = (int)data[i]["PopRandom_Gold"];
            tempData.PopRando_Property = float.Parse(data[i]["PopRando_Property"].ToString());

            tempData.PopReward_Gold = (int)data[i]["PopReward_Gold"];
            tempData.PopReward_Property = (int)data[i]["PopReward_Property"];

            tempData.Offline_Gold = (int)data[i]["Offline_Gold"];
            tempData.Offline_Gold_Property = float.Parse(data[i]["Offline_Gold_Property"].ToString());
            LevelDic.Add(tempData.ID, tempData);

        }

        Resources.UnloadAsset(textAsset);

        IsLevelDataReady = true;

        yield return null;
    }

    //TimeLevel数据
    IEnumerator ReadPlayerExpData()
    {
        // Keyed by ID. GetPlayerExpData treats the ID as the player level, and GetPlayerLevel_Gold
        // treats it as the house level.
        TextAsset textAsset = Resources.Load("Data/TimeLevel") as TextAsset;
        JsonData data = JsonMapper.ToObject(textAsset.text);


        for (int i = 0; i < data.Count; i++)
        {
            PlayerExpData tempData = new PlayerExpData();
            tempData.ID = (int)data[i]["ID"];

            tempData.Game_funtion = (int)data[i]["Game_funtion"];
            tempData.Game_level = (int)data[i]["Game_level"];
            tempData.level_gold = (int)data[i]["level_gold"];

            ExpDic.Add(tempData.ID, tempData);

        }

        Resources.UnloadAsset(textAsset);

        IsPlayExpDataReady = true;

        yield return null;
    }

    //HouseDesc数据
    IEnumerator ReadHouseDescData()
    {
        TextAsset textAsset = Resources.Load("Data/HouseDesc") as TextAsset;
        JsonData data = JsonMapper.ToObject(textAsset.text);


        for (int i = 0; i < data.Count; i++)
        {
            HouseDescData tempData = new HouseDescData();

            tempData.ID = (int)data[i]["ID"];
            // Name is read with a string cast, so it must be a JSON string.
            tempData.Name = (string)data[i]["Name"];

            tempData.Item1 = (int)data[i]["Item1"];
            tempData.Item2 = (int)data[i]["Item2"];
            tempData.Item3 = (int)data[i]["Item3"];

            HouseDescDic.Add(tempData.ID, tempData);


        }

        Resources.UnloadAsset(textAsset);

        IsHouseDescDataReady = true;

        yield return null;
    }

    //SuperStar.txt数据
    IEnumerator ReadSuperStarData()
    {
        TextAsset textAsset = Resources.Load("Data/SuperStar") as TextAsset;
        JsonData data = JsonMapper.ToObject(textAsset.text);

        for (int i = 0; i < data.Count; i++)
        {
            SuprerStar tempData = new SuprerStar();
            tempData.ID = (int)data[i]["ID"];//ID
            tempData.desc_img = (int)data[i]["desc_img"];//desc_img
            // Lock_house is the house level from which GetSuperStarID lists the star.
            tempData.Lock_house = (int)data[i]["Lock_house"];//Lock_house
            tempData.Desc = (string)data[i]["Desc"];//Desc
            tempData.Ratio = float.Parse(data[i]["Ratio"].ToString());
            SuperStarDic.Add(tempData.ID, tempData);

        }

        Resources.UnloadAsset(textAsset);

        IsSuperStarDataReady = true;
        yield return null;
    }

    //RecordHouseAnim数据
    IEnumerator ReadHosueAnimPosData()
    {
        // Any exception while loading or parsing is caught and ignored, and the ready flag below
        // is still set. A missing or malformed file therefore leaves HouseBasePos with only the
        // points added before the failure.
        try
        {
            TextAsset textAsset = Resources.Load("Data/RecordHouseAnim") as TextAsset;
            // The text is a list of x,y,z points separated by '_'. For example, "1,2,3_4,5,6"
            // gives two Vector3 values, appended in order to HouseMgr's HouseBasePos.
            string[] initPos = textAsset.text.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0, j = initPos.Length; i < j; i++)
            {
                String[] Pos = initPos[i].Split(new char[] { ',' });
                float x = float.Parse(Pos[0]);
                float y = float.Parse(Pos[1]);
                float z = float.Parse(Pos[2]);
                Vector3 targetPos = new Vector3(x, y, z);
                GameManager._HouseMgr.HouseBasePos.Add(targetPos);

            }

            Resources.UnloadAsset(textAsset);
        }
        catch (Exception)
        {
        }
        IsHouseAnimDataReady = true;
        yield return null;
    }



    /// <summary>
    /// 获取玩家经验数据
    /// </summary>
    /// <returns></returns>
    public PlayerExpData GetPlayerExpData()
    {
        PlayerExpData hd;
        // Looks up the row for the player's current level, and logs and returns null when the
        // table has no such row.
        if (ExpDic.TryGetValue(_PlayerData.PlayerLevel, out hd))
        {
            return hd;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的经验");
        }
        return null;
    }

    //获取指定等级对应的经验数据（house等级）
    public PlayerExpData GetPlayerLevel_Gold(int HouseLevel)
    {
        PlayerExpData hd;
        if (ExpDic.TryGetValue(HouseLevel, out hd))
        {
            return hd;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的经验");
        }
        return null;
    }

    //获取当前等级对应的解锁数据
    public int GetPlayerUnLockData(int PlayerLevel)
    {
        PlayerExpData hd;
        if (ExpDic.TryGetValue(PlayerLevel, out hd))
        {
            // Returns Game_funtion for the given player level, or -1 when the level has no row.
            return hd.Game_funtion;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的经验");
        }
        return -1;
    }

    /// <summary>
    /// 获取指定ID的房子数据
    /// </summary>
    /// <param name="ID">等级（house等级）</param>
    /// <returns></returns>
    public HouseData GetHouseData(int ID)
    {
        HouseData hd;
        if (HouseDic.TryGetValue(ID, out hd))
        {
            return hd;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的房子数据");
        }
        return null;
    }
    /// <summary>
    /// 获取指定ID的level等级数据
    /// </summary>
    /// <param name="ID">等级（level等级）</param>
    /// <returns></returns>
    public LevelData GetLevelData(int ID)
    {
        LevelData ld;
        if (LevelDic.TryGetValue(ID, out ld))
        {
            return ld;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的等级数据");
        }
        return null;
    }
    /// <summary>
    /// 获取房子描述对应的数据
    /// </summary>
    /// <param name="ID">等级（house等级）</param>
    /// <returns></returns>
    public HouseDescData GetHouseDescData(int ID)
    {
        HouseDescData ld;
        if (HouseDescDic.TryGetValue(ID, out ld))
        {
            return ld;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的房子描述数据");
        }
        return null;
    }


    /// <summary>
    /// 获取所有已解锁的明星ID
    /// </summary>
    /// <returns></returns>
    public List<int> GetSuperStarID()
    {
        // A new list is made on each call, so lists returned earlier are not changed.
        SuperStarIDList = new List<int>();
        // Walks SuperStarDic in enumeration order and adds each star whose Lock_house the house
        // level reaches. It stops at the first star it does not reach, so later stars are never
        // checked. For example, with Lock_house 1, 5, 3 and house level 4, only the first star is
        // returned.
        foreach (KeyValuePair<int, SuprerStar> item in SuperStarDic)
        {
            if (_PlayerData.HouseLevel >= item.Value.Lock_house)
            {
                SuperStarIDList.Add(item.Value.ID);
            }
            else
            {
                break;
            }
        }
        return SuperStarIDList;
    }


    /// <summary>
    /// 获取明星对应的数据
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public SuprerStar GetSuperData(int ID)
    {
        SuprerStar ld;
        if (SuperStarDic.TryGetValue(ID, out ld))
        {
            return ld;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的明星数据");
        }
        return null;
    }

    /// <summary>
    /// 设置car最大速度
    /// </summary>
    public void SetCarOgrSpeed()
    {
        // There is one entry per house. House i reads ID i * 10 + 1, so house 2 uses 21, and sums
        // the house table's CarSpeedTime with the level table's Car_SpeedTime. A missing ID makes
        // a lookup return null, and the field access then throws. HouseCount and both tables must
        // be ready first.
        int HouseCount = GameManager._HouseMgr.HouseCount;
        SpawnMgr.CarOrgSpeed_Arry = new float[HouseCount];
        for (int i = 0; i < HouseCount; i++)
        {
            SpawnMgr.CarOrgSpeed_Arry[i] = GameManager._DataMgr.GetHouseData(i * 10 + 1).CarSpeedTime
                + GameManager._DataMgr.GetLevelData(i * 10 + 1).Car_SpeedTime;
        }
    }

    /// <summary>
    /// 获取指定房子对应的当前等级对象在屏幕上的速度（根据houseIndex）
    /// </summary>
    /// <param name="HouseIndex">房子下标</param>
    /// <returns></returns>
    public float GetCurHouseMoveSpeed(int HouseIndex = 0)
    {
        // Stores the player data for GetCurHouseSpeed, which reads this field rather than taking
        // the data as an argument.
        _TempPlayerDate = GameManager._DataMgr._PlayerData;
        // The house index (0, 10 or 20) is shifted by 10 and then used as a level ID, the last
        // level of that house. For example, house 2 (index 10) becomes 20.
        return GetCurHouseSpeed(HouseIndex + 10);
    }

    /// <summary>
    /// 获取指定房子对应的当前等级对象在屏幕上的速度（根据HouseLvel）
    /// </summary>
    /// <param name="HouseLevel"></param>
    /// <returns></returns>
    private float GetCurHouseSpeed(int HouseLevel)
    {
        float Road_MoveTime = 0;
        // Once the house level is past the given level, the speed is fixed at that level's values.
        // Otherwise the current CarSpeedLevel is used as the ID. For example, with level 10, a
        // HouseLevel of 15 uses ID 10, while a HouseLevel of 7 uses CarSpeedLevel.
        if (_TempPlayerDate.HouseLevel > HouseLevel)
        {
            Road_MoveTime = (GameManager._DataMgr.GetHouseData(HouseLevel).CarSpeedTime
                                    + GameManager._DataMgr.GetLevelData(HouseLevel).Car_SpeedTime);
        }
        else
        {
            Road_MoveTime = (GameManager._DataMgr.GetHouseData(_TempPlayerDate.CarSpeedLevel).CarSpeedTime
                   + GameManager._DataMgr.GetLevelData(_TempPlayerDate.CarSpeedLevel).Car_SpeedTime);
        }
        return Road_MoveTime;
    }

    public string GetHouseName(int HouseID)
    {
        // Throws when HouseDescDic has no entry for the ID, because the lookup then returns null.
        return GameManager._DataMgr.GetHouseDescData(HouseID).Name;
    }

}
