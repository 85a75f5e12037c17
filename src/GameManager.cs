/*
 * Boots the game and ties its managers together. Awake puts the data, house, UI and camera
 * managers from this GameObject into static fields, starts the data reads and camera setup, and
 * schedules an autosave every 180 seconds. StartGame then waits for every DataMgr ready flag
 * before building houses, setting car speeds and showing the main view. Player data is saved at
 * startup, on quit, on focus loss and on each autosave, and each pause and resume pair measures
 * the time away for the offline dialog. A copy of the player data is sent as analytics properties
 * every 180 seconds, and most of its fields are zeroed after each send.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public Language _Language;

    /// <summary>
    /// Static references set by InitManagers, through which other classes such as DataMgr reach
    /// each other.
    /// </summary>
    public static DataMgr _DataMgr;//数据管理器
    public static HouseMgr _HouseMgr;//房子管理器
    public static CarmerMgr _CarmerMgr;//摄像机管理器
    public static UIPanelManager _UiPanelManager;//UI管理器

    public static GameManager Instance;
    public GameObject GuidGO;//引导动画
    public GameObject StopGoldCarGo;//暂停所有出现的金币小车

    /// <summary>
    /// Cur* hold the last resume time and Temp* the last pause time, both set by
    /// OnApplicationPause.
    /// </summary>
    private int CurYear;
    private int TempYear;
    private int CurMonth;
    private int TempMonth;
    private int CurDay;
    private int TempDay;
    private int CurHour;
    private int TempHour;
    private int CurMin;
    private int TempMin;
    private int CurSec;
    private int TempSecond;
    private int OffNetTime;
    [HideInInspector]
    public bool IsFirstPauseTime = true;

    private void Awake()
    {
        Instance = this;

        Application.targetFrameRate = 60;
        // Reserves room for 300 tweens and 50 sequences.
        DOTween.SetTweensCapacity(300, 50);

        // Must run before ReadAllData, because its house position read uses _HouseMgr.
        InitManagers();

        _DataMgr.ReadAllData();

        _CarmerMgr.SetResolutions();
        _CarmerMgr.SetCameraOrgPos();

        // The first autosave comes after 180 seconds, then one every 180 seconds.
        InvokeRepeating("AuotSavePlayer", 180, 180);
        StartCoroutine(StartGame());

    }

    private IEnumerator StartGame()
    {
        // The reads have already run inside ReadAllData, so this wait normally passes on its first
        // check.
        yield return new WaitUntil(() => _DataMgr.IsPlayerDataReady && _DataMgr.IsHouseDataReady && _DataMgr.IsHouseDescDataReady
        && _DataMgr.IsLevelDataReady && _DataMgr.IsPlayExpDataReady && _DataMgr.IsSuperStarDataReady && _DataMgr.IsHouseAnimDataReady);

        Resources.UnloadUnusedAssets();


        _HouseMgr.StartCoroutine(_HouseMgr.SetUpHouse());
        _DataMgr.SetCarOgrSpeed();

        _UiPanelManager.ShowUI(UiId.MainView, null);

        // Checked before the SavePlayerData call below, which writes PlayerLevel. The key is
        // therefore missing only on a first run, which shows the guide and the gold car blocker.
        if (!PlayerPrefs.HasKey("PlayerLevel"))
        {
            GuidGO.SetActive(true);
            StopGoldCarGo.SetActive(true);
            if (Guid.Instane)
            {
                Guid.Instane.SetGuidsPos();
            }

        }
        else
        {
            GuidGO.SetActive(false);
        }

        // Passes the seconds away as a string to the dialog.
        if (_DataMgr.PlayerOffNetTime >= 180)
        {
            _UiPanelManager.ShowUI(UiId.Offline_Dialog, _DataMgr.PlayerOffNetTime.ToString());
        }

        _DataMgr.SavePlayerData();

        // The snapshot is taken after the player data is loaded and saved. The first send runs at
        // once, then one every 180 seconds.
        _DataMgr._AddPlayerData = GetCurPlayerData();
        InvokeRepeating("SendAllPlayerProperty", 0, 180);


    }


    private void InitManagers()
    {
        _DataMgr = GetComponent<DataMgr>();

        _HouseMgr = GetComponent<HouseMgr>();

        _UiPanelManager = GetComponent<UIPanelManager>();

        _CarmerMgr = GetComponent<CarmerMgr>();
    }

    private void OnApplicationQuit()
    {
        _DataMgr.SavePlayerData();
    }

    private void AuotSavePlayer()
    {
        _DataMgr.SavePlayerData();
    }

    private void OnApplicationPause(bool pause)
    {
        if (IsFirstPauseTime)
        {
            // On the first call, whether pause or resume, both clocks start at now, so a first
            // resume gives zero elapsed time.
            TempYear = CurYear = DateTime.Now.Year;
            TempMonth = CurMonth = DateTime.Now.Month;
            TempDay = CurDay = DateTime.Now.Day;
            TempHour = CurHour = DateTime.Now.Hour;
            TempMin = CurMin = DateTime.Now.Minute;
            TempSecond = CurSec = DateTime.Now.Second;
        }

        if (pause)//退出
        {
            // LastLoginTime takes the Cur* time of the last resume, not the time of this pause.
            _DataMgr._PlayerData.LastLoginTime = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", CurYear, CurMonth, CurDay, CurHour, CurMin, CurSec);

            TempYear = DateTime.Now.Year;
            TempMonth = DateTime.Now.Month;
            TempDay = DateTime.Now.Day;
            TempHour = DateTime.Now.Hour;
            TempMin = DateTime.Now.Minute;
            TempSecond = DateTime.Now.Second;
        }
        else //进入
        {
            CurYear = DateTime.Now.Year;
            CurMonth = DateTime.Now.Month;
            CurDay = DateTime.Now.Day;
            CurHour = DateTime.Now.Hour;
            CurMin = DateTime.Now.Minute;
            CurSec = DateTime.Now.Second;
            // Elapsed is the resume time minus the last pause time, capped at 7200 seconds as in
            // ReadPlayerData. The dialog needs at least 60 seconds, so 45 seconds away shows
            // nothing.
            DateTime CurTime = DateTime.Parse(string.Format("{0}-{1}-{2} {3}:{4}:{5}", CurYear, CurMonth, CurDay, CurHour, CurMin, CurSec));
            DateTime LastTime = DateTime.Parse(string.Format("{0}-{1}-{2} {3}:{4}:{5}", TempYear, TempMonth, TempDay, TempHour, TempMin, TempSecond));
            TimeSpan Elapsed = CurTime.Subtract(LastTime);

            if (Elapsed.TotalHours >= 2)
            {
                OffNetTime = 3600 * 2;
            }
            else
            {
                OffNetTime = Elapsed.Hours * 60 * 60 + Elapsed.Minutes * 60 + Elapsed.Seconds;
            }
            if (OffNetTime >= 60 && IsFirstPauseTime == false)
            {
                _UiPanelManager.ShowUI(UiId.Offline_Dialog, OffNetTime.ToString());
            }

        }


        IsFirstPauseTime = false;
    }


    public string MoneyExchange(int Num)
    {
        // For example, 999 gives "999", 1500 gives "1.50K" and 2500000 gives "2.50M". N2 also adds
        // group separators for the current culture. Values above 2140000000 return that number as
        // plain text.
        if (Num < 1000)
        {
            return string.Format("{0}", Num);
        }
        if (Num >= 1000 && Num < 1000000)
        {
            return string.Format("{0:N2}K", (Num / 1000.0f));
        }
        if (Num >= 1000000 && Num < 1000000000)
        {
            return string.Format("{0:N2}M", (Num / 1000000.0f));
        }
        if (Num >= 1000000000 && Num <= 2140000000)
        {
            return string.Format("{0:N2}B", (Num / 1000000000.0f));
        }
        DebugMgr.LogMessage("超出最大数值");
        return 2140000000.ToString();
    }


    private void OnApplicationFocus(bool focus)
    {
        if (focus == false)
        {
            _DataMgr.SavePlayerData();
        }
    }


    /// <summary>
    /// 判断是否有网
    /// </summary>
    /// <returns></returns>
    public bool IsHaveNet()
    {
        // Only NotReachable counts as offline. This reports whether a network route exists, not
        // whether any server answers.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            DebugMgr.LogMessage("没连接网络");
            return false;
        }
        DebugMgr.LogMessage("有网");
        return true;
    }

    //发送玩家所有数据
    private void SendAllPlayerProperty()
    {
        // Gold is narrowed from ulong to int for the analytics call, held at int's maximum.
        ADMgr.Instance.SendAddedProperty("coin_hold", (int)Math.Min(_DataMgr._AddPlayerData.PlayerGolde, int.MaxValue));
        ADMgr.Instance.SendAddedProperty("coin_spend", _DataMgr._AddPlayerData.CoinSpend);
        // offline_rate comes from the live _PlayerData's OfflineLevel, not from the snapshot.
        ADMgr.Instance.SendAddedProperty("offline_rate", _DataMgr.GetLevelData(_DataMgr._PlayerData.OfflineLevel).Offline_Gold_Property);
        ADMgr.Instance.SendAddedProperty("level_game", _DataMgr._AddPlayerData.PlayerLevel);
        ADMgr.Instance.SendAddedProperty("level_restaurant", _DataMgr._AddPlayerData.HouseLevel);
        ADMgr.Instance.SendAddedProperty("level_earning", _DataMgr._AddPlayerData.CarRewardLevel);
        ADMgr.Instance.SendAddedProperty("level_speed", _DataMgr._AddPlayerData.CarSpeedLevel);
        ADMgr.Instance.SendAddedProperty("level_fame", _DataMgr._AddPlayerData.PopReawdLevel);
        ADMgr.Instance.SendAddedProperty("level_spwan_rate", _DataMgr._AddPlayerData.CarRandomLevel);
        ADMgr.Instance.SendAddedProperty("level_popup_rate", _DataMgr._AddPlayerData.PopRandomLevel);
        ADMgr.Instance.SendAddedProperty("level_offline", _DataMgr._AddPlayerData.OfflineLevel);
        ADMgr.Instance.SendAddedProperty("bonus", _DataMgr._AddPlayerData.Bonus);
        ADMgr.Instance.SendAddedProperty("playday", _DataMgr._AddPlayerData.PlayDay);
        ADMgr.Instance.SendAddedProperty("playtime", _DataMgr._AddPlayerData.PlayTime);
        //发送完后重置为0
        _DataMgr._AddPlayerData.PlayerGolde = 0;
        _DataMgr._AddPlayerData.CoinSpend = 0;
        _DataMgr._AddPlayerData.PlayerLevel = 0;
        _DataMgr._AddPlayerData.HouseLevel = 0;
        _DataMgr._AddPlayerData.CarRewardLevel = 0;
        _DataMgr._AddPlayerData.CarSpeedLevel = 0;
        _DataMgr._AddPlayerData.PopReawdLevel = 0;
        _DataMgr._AddPlayerData.CarRandomLevel = 0;
        _DataMgr._AddPlayerData.PopRandomLevel = 0;
        _DataMgr._AddPlayerData.OfflineLevel = 0;
        _DataMgr._AddPlayerData.Bonus = 0;
        _DataMgr._AddPlayerData.PlayTime = 0;

    }

    //获取当前玩家数据
    private PlayerData GetCurPlayerData()
    {
        // A new object with each field copied, so later changes to _PlayerData leave it unchanged.
        return new PlayerData
        {
            PlayerLevel = _DataMgr._PlayerData.PlayerLevel,
            HouseLevel = _DataMgr._PlayerData.HouseLevel,
            Bonus = _DataMgr._PlayerData.Bonus,
            CarRandomLevel = _DataMgr._PlayerData.CarRandomLevel,
            CarRewardLevel = _DataMgr._PlayerData.CarRewardLevel,
            CarSpeedLevel = _DataMgr._PlayerData.CarSpeedLevel,
            CarTimeLevel = _DataMgr._PlayerData.CarTimeLevel,
            CoinSpend = _DataMgr._PlayerData.CoinSpend,
            LastLoginTime = _DataMgr._PlayerData.LastLoginTime,
            OfflineLevel = _DataMgr._PlayerData.OfflineLevel,
            PlayDay = _DataMgr._PlayerData.PlayDay,
            PlayTime = _DataMgr._PlayerData.PlayTime,
            PlayerExp = _DataMgr._PlayerData.PlayerExp,
            PlayerGolde = _DataMgr._PlayerData.PlayerGolde,
            PopRandomLevel = _DataMgr._PlayerData.PopRandomLevel,
            PopReawdLevel = _DataMgr._PlayerData.PopReawdLevel

        };



    }




}
