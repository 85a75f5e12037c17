/*
 * Spawns cars on two paths on a repeating timer. A coroutine started in Start works out a wait
 * from house and upgrade data, waits, then spawns a gold car on one path when a gold car is armed,
 * plus a normal car on each path whose random draw passed. Update runs its own countdown that arms
 * the gold-car flag; each gold spawn clears it and restarts the count. Cars come from SpawnMgr's
 * shared pool, take IDs from its counter and are registered in its dictionary, so SpawnMgr must
 * have loaded its statics before the first spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;
using PathologicalGames;
using DG.Tweening;
using UnityEngine.UI;

public class SpawnCar : MonoBehaviour
{
    /// <summary>
    /// The path used when a side value is true; PathManager2 is used when it is false. Each needs
    /// at least one waypoint, because cars are placed on waypoints[0].
    /// </summary>
    public PathManager PathManager1;
    public PathManager PathManager2;

    //生成路径的类型
    public int HouseIndex;

    //是否生成黄金车
    bool IsGenGoldCar = false;
    /// <summary>
    /// Latches once the first branch of Update has armed a gold car, so that branch fires at most
    /// once for each instance.
    /// </summary>
    bool IsStopGenGoldCar = false;
    /// <summary>
    /// Seconds left before a gold car is armed; -1 until the first count starts. Once it drops to
    /// zero or below, the countdown block is skipped until a new count is drawn.
    /// </summary>
    private float RanddomTimer = -1f;
    /// <summary>
    /// While true, the next Update in the second branch draws a fresh delay. GenCar sets it back to
    /// true after each gold car.
    /// </summary>
    private bool IsStratCountGoldCar = true;

    /// <summary>
    /// House data picked by the latest loop pass. GenCar and GenNormalCar receive it through a
    /// parameter of the same name.
    /// </summary>
    HouseData temHouseData;


    private void Start ()
    {
        // ISpawnCar never leaves its loop, so it keeps spawning for as long as Unity runs the
        // coroutine on this object.
        StartCoroutine(ISpawnCar());
    }

    private void Update()
    {
        // Until the latch is set, this branch takes priority whenever Guid.Instane exists with
        // IsStartingCutCarSpeed set; after that, only the else branch runs.
        if (!IsStopGenGoldCar && Guid.Instane && Guid.Instane.IsStartingCutCarSpeed)
        {
            IsGenGoldCar = true;
            IsStopGenGoldCar = true;
        }
        else if (!SpawnMgr.IsZeroGenCar && !SpawnMgr.IsGoldCarClick && SpawnMgr.IsGenGoldCar)
        {
            if (IsStratCountGoldCar) //重新计数
            {
                // Float Random.Range includes both ends, so the delay is 20 to 30 seconds.
                RanddomTimer = Random.Range(20f, 30f);
                if (Guid.Instane && !Guid.Instane.IsGuid_GoldCar_Click)
                {
                    // While IsGuid_GoldCar_Click is false, the delay becomes 10000 seconds. It is
                    // drawn only when a count restarts, so a later change of that flag does not
                    // shorten a running count.
                    RanddomTimer = 10000;
                }
                IsStratCountGoldCar = false;
            }

            if (RanddomTimer > 0)
            {
                RanddomTimer -= Time.deltaTime;

                // The conditions are checked again at expiry. If either fails, the timer stays at
                // or below zero, and this block does not arm anything until a count restarts.
                if (RanddomTimer <= 0 && !SpawnMgr.IsGoldCarClick && SpawnMgr.IsGenGoldCar)
                {
                    IsGenGoldCar = true;
                }
            }
        }
    }


    //黄金车的生成机制
    //考虑到生成黄金车之后头车消失   所有要自定义生成时间
    public IEnumerator ISpawnCar()
    {
        while (true)
        {
            int HouseLevel = GameManager._DataMgr._PlayerData.HouseLevel;
            //保证数据不会出错   一次不要过多升级
            float genCarTime = 0;
            // Example: with HouseIndex 10, level 18 uses level 18's data, while level 25 (a gap of
            // 15) uses data for 20. A level more than 10 below HouseIndex also falls through to
            // HouseIndex + 10.
            if (Mathf.Abs(HouseIndex - HouseLevel) <= 10)
            {
                temHouseData = GameManager._DataMgr.GetHouseData(HouseLevel);
            }
            else
            {
                temHouseData = GameManager._DataMgr.GetHouseData(HouseIndex + 10);
            }

            genCarTime = temHouseData.CarTime;

            #region 数据
            // Upgrade bonuses are read again on every pass, so an upgrade takes effect from the
            // next cycle.
            GenCarTimeProperty = GameManager._DataMgr.GetLevelData(GameManager._DataMgr._PlayerData.CarTimeLevel).CarTime_Property;
            GenCarChanceProperty = GameManager._DataMgr.GetLevelData(GameManager._DataMgr._PlayerData.CarRandomLevel).CarRandom_Property;
            #endregion

            // IsZeroGenCar is applied after Is100GenCar, so it wins when both are set.
            TotalRate = temHouseData.CarRandom + GenCarChanceProperty;
            if (SpawnMgr.Is100GenCar)
            {
                TotalRate = 1;
            }

            if (SpawnMgr.IsZeroGenCar)
            {
                TotalRate = 0;
            }

            // Two independent draws: the first decides a normal car on PathManager1, the second on
            // PathManager2.
            IsGenCar_01 = IsGenCar(TotalRate);
            IsGenCar_02 = IsGenCar(TotalRate);

            // Example: CarTime 4 plus a bonus of 1 gives 5 seconds; with both halving flags set it
            // becomes 1.25 seconds.
            TotalShowCarTime = genCarTime + GenCarTimeProperty;
            if (SpawnMgr.IsCarTimeHalf)
            {
                TotalShowCarTime /= 2;
            }
            if (SpawnMgr.IsHouseClick)
            {
                TotalShowCarTime /= 2;
            }

            // Rates and the interval are fixed before the wait, but IsGenGoldCar and the halving
            // flag used for speed are read only after it.
            yield return new WaitForSeconds(TotalShowCarTime);
            // Integer Random.Range(0, 2) yields 0 or 1, so each side is chosen half the time; true
            // puts the gold car on PathManager1.
            GenGoldCarInLeftOrRight = (Random.Range(0, 2) > 0);
            GenCar(GenGoldCarInLeftOrRight, temHouseData);
        }
    }

    /// <summary>
    /// 是否生成汽车
    /// </summary>
    /// <returns></returns>
    bool IsGenCar(float Rate)
    {
        // Example: with Rate 0.3 the result is true when the draw is at most 0.3. A Rate of 1 or
        // more is always true, and a Rate of 0 is true only on a draw of exactly 0.
        return (Rate >= Random.Range(0f, 1));
    }

    //生成的随机车道
    bool GenGoldCarInLeftOrRight;
    /// <summary>
    /// A gold car takes the place of the normal car on its own path, so each path gets at most one
    /// car per cycle.
    /// </summary>
    void GenCar(bool GoldCarInLeftOrRight, HouseData temHouseData)
    {
        // Stored in a field so that GenNormalCar, called from here, uses the same speed.
        CarSpeed = GameManager._DataMgr.GetCurHouseMoveSpeed(HouseIndex);
        if (SpawnMgr.IsCarTimeHalf) //减速
        {
            CarSpeed = CarSpeed / 2;
        }

        if (IsGenGoldCar)
        {
            if (GoldCarInLeftOrRight)
            {
                GoldCar = SpawnMgr._SpawnPool.Spawn(SpawnMgr.GoldCarPrefab);
                //当引导过点击速度功能之后  gold汽车显示均衡在场景里  之前  场景上不需要减速号
                if (Guid.Instane && Guid.Instane.IsStartingCutCarSpeed == false)
                {
                    GoldCar.GetChild(2).gameObject.SetActive(false);
                    GoldCar.GetChild(3).gameObject.SetActive(false);
                }
                else if (Guid.Instane)
                {
                    GoldCar.GetChild(2).gameObject.SetActive(true);
                    GoldCar.GetChild(3).gameObject.SetActive(true);
                }

                ResetCarPar(GoldCar, SpawnMgr.IsCarTimeHalf);

                GoldCarSplineMove = GoldCar.GetComponent<splineMove>();
                GoldCarSplineMove.pathContainer = PathManager1;
                GoldCar.position = PathManager1.waypoints[0].position;
                GoldCarSplineMove.speed = CarSpeed;
                GoldCarSplineMove.StartMove();

                // Clearing the flag means no further gold car until Update arms it again.
                // Resetting the count flag makes Update draw a new delay.
                IsGenGoldCar = false; //没了
                IsStratCountGoldCar = true; //重新计数
                if (IsGenCar_02)
                {
                    GenNormalCar(false, temHouseData);
                }

            }
            else
            {
                // Unlike the PathManager1 branch, children 2 and 3 are hidden here while
                // IsGuid_GoldCar_Click is true. Without Guid.Instane they stay as the pooled
                // object left them.
                GoldCar = SpawnMgr._SpawnPool.Spawn(SpawnMgr.GoldCarPrefab);
                if (Guid.Instane && Guid.Instane.IsGuid_GoldCar_Click)
                {
                    GoldCar.GetChild(2).gameObject.SetActive(false);
                    GoldCar.GetChild(3).gameObject.SetActive(false);
                }
                else if (Guid.Instane)
                {
                    GoldCar.GetChild(2).gameObject.SetActive(true);
                    GoldCar.GetChild(3).gameObject.SetActive(true);
                }

                ResetCarPar(GoldCar, SpawnMgr.IsCarTimeHalf);

                GoldCarSplineMove = GoldCar.GetComponent<splineMove>();
                GoldCarSplineMove.pathContainer = PathManager2;
                GoldCar.position = PathManager2.waypoints[0].position;
                GoldCarSplineMove.ChangeSpeed(CarSpeed);
                GoldCarSplineMove.StartMove();

                IsGenGoldCar = false;
                IsStratCountGoldCar = true; //重新计数
                if (IsGenCar_01)
                {
                    GenNormalCar(true, temHouseData);
                }
            }

            // The counter is raised before use, so the first car gets ID 1. Dictionary.Add throws
            // on a key that is already present.
            SpawnMgr.CarID++;
            Car _Car = GoldCar.GetComponent<Car>();
            _Car.CarID = SpawnMgr.CarID;
            _Car._CarType = CarType.Gold;
            _Car.CarSpeed = CarSpeed;
            // Integer division: HouseIndex 25 gives 2.
            _Car.HouseIndex = HouseIndex / 10;

            SpawnMgr.AllCarDic.Add(SpawnMgr.CarID, GoldCarSplineMove);
            SpawnMgr.GoldCarList.Add(_Car);
        }
        else
        {
            // Without a gold car, each path gets a normal car on its own draw, so a cycle spawns
            // 0, 1 or 2 cars.
            if (IsGenCar_01)
            {
                GenNormalCar(true, temHouseData);
            }
            if (IsGenCar_02)
            {
                GenNormalCar(false, temHouseData);
            }
        }
    }

    //true为左侧
    void GenNormalCar(bool Side, HouseData temHouseData)
    {
        // Integer Random.Range excludes the max, so the index runs from 0 to Length - 1, that is 0
        // to 8 for nine prefabs.
        int index = Random.Range(0, SpawnMgr.Car_PrefabArray.Length);
        //生成普通的车
        CarGO = SpawnMgr._SpawnPool.Spawn(SpawnMgr.Car_PrefabArray[index]);
        ResetCarPar(CarGO, SpawnMgr.IsCarTimeHalf);

        // The food popup starts hidden and is shown only if the pop draw below succeeds.
        CarGO.GetChild(0).gameObject.SetActive(false);

        SpawnMgr.CarID++;
        Car _Car = CarGO.GetComponent<Car>();
        _Car.CarID = SpawnMgr.CarID;

        splineMove _CarSplineMove = CarGO.GetComponent<splineMove>();
        SpawnMgr.AllCarDic.Add(SpawnMgr.CarID, _CarSplineMove);

        if (Side)
        {
            _CarSplineMove.pathContainer = PathManager1;
            CarGO.position = PathManager1.waypoints[0].position;
        }
        else
        {
            _CarSplineMove.pathContainer = PathManager2;
            CarGO.position = PathManager2.waypoints[0].position;
        }

        // CarSpeed is the field GenCar set earlier in the same call.
        _CarSplineMove.ChangeSpeed(CarSpeed);
        _CarSplineMove.StartMove();

        #region 这里是弹出车上的可以吃的美食
        //是否弹出的机率
        float _PopChance = GameManager._DataMgr.GetLevelData(GameManager._DataMgr._PlayerData.PopRandomLevel).PopRando_Property;
        // Example: house 0.2 plus upgrade 0.1 gives 0.3; Is100PopUp forces 1, which always passes
        // the draw.
        float TotalPopChance = temHouseData.PopRandom + _PopChance;
        if (SpawnMgr.Is100PopUp)
        {
            TotalPopChance = 1;
        }

        float _PopReaward = 0;
        if (TotalPopChance >= Random.Range(0f, 1))
        {
            CarGO.GetChild(0).gameObject.SetActive(true);
            CarGO.GetChild(0).localScale = SpawnMgr.CavaseScale * Vector3.one;

            image = CarGO.GetChild(0).GetChild(1).GetComponent<Image>();
            image.overrideSprite = GetRandomFoodSprite();
            // GetRandomFoodSprite returns null when HouseIndex matches no house type.
            image.SetNativeSize();

            //奖励
            float _PopReaward_Level = GameManager._DataMgr.GetLevelData(GameManager._DataMgr._PlayerData.PopReawdLevel).PopReward_Property;
            // The popup reward counts only when the popup is shown; otherwise it stays 0.
            _PopReaward = temHouseData.PopReward + _PopReaward_Level;
        }

        #endregion

        #region 车子基本奖励

        float _CarReward = temHouseData.CarReward + GameManager._DataMgr.GetLevelData(GameManager._DataMgr._PlayerData.CarRewardLevel).CarRewar_Property;
        float _TotalCarReward = _CarReward + _PopReaward;

        _Car._CarType = CarType.Normal;
        _Car.HouseIndex = HouseIndex / 10;

        // Example with a total of 10: both flags give 30 + 20 = 50, IsThreeTimeGold alone gives
        // 30, and IsGoldCarClick alone gives 20.
        if (SpawnMgr.IsThreeTimeGold && SpawnMgr.IsGoldCarClick)
        {
            _TotalCarReward = _TotalCarReward * 3 + _TotalCarReward * 2;
        }
        else if (SpawnMgr.IsThreeTimeGold)
        {
            _TotalCarReward *= 3;
        }
        else if (SpawnMgr.IsGoldCarClick)
        {
            _TotalCarReward *= 2;
        }

        // The cast to int truncates, so 12.9 becomes 12.
        _Car.CarCash = (int)_TotalCarReward;
        _Car.CarSpeed = CarSpeed;
        #endregion
    }

    /// <summary>
    /// Shows exactly one of the two grandchildren under child 1 and then child 0: index 1 when the
    /// flag is true, index 0 otherwise. Both normal and gold prefabs need this hierarchy.
    /// </summary>
    void ResetCarPar(Transform trans, bool IsSpeedUp)
    {
        if (IsSpeedUp)
        {
            trans.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
            trans.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            trans.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
            trans.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// HouseIndex must equal one of the three HouseType values; any other value logs a message and
    /// returns null.
    /// </summary>
    Sprite GetRandomFoodSprite()
    {
        switch (HouseIndex)
        {
            case (int)HouseType.Father_01:
                int _Index = Random.Range(0, SpawnMgr.House_01_Array.Length);
                return SpawnMgr.House_01_Array[_Index];
            case (int)HouseType.Father_02:
                _Index = Random.Range(0, SpawnMgr.House_02_Array.Length);
                return SpawnMgr.House_02_Array[_Index];
            case (int)HouseType.Father_03:
                _Index = Random.Range(0, SpawnMgr.House_03_Array.Length);
                return SpawnMgr.House_03_Array[_Index];
            default:
                DebugMgr.LogMessage("找不到对应的食物图标");
                return null;
        }
    }

    /// <summary>
    /// Bonus seconds added to the house CarTime for the spawn interval.
    /// </summary>
    float GenCarTimeProperty;
    //车的额外机率
    float GenCarChanceProperty;

    //是否生成普通车
    bool IsGenCar_01;
    /// <summary>
    /// Results of the per-path draws made before each wait.
    /// </summary>
    bool IsGenCar_02;

    //计算出在总时间下能不能生成车
    private float TotalRate;
    /// <summary>
    /// Seconds waited before the spawn of the current cycle.
    /// </summary>
    private float TotalShowCarTime;

    /// <summary>
    /// The most recent gold car; its Car component gets an ID and is added to SpawnMgr's
    /// collections.
    /// </summary>
    private Transform GoldCar;
    //黄金车属性
    private splineMove GoldCarSplineMove;
    //汽车速度再原始速度的基础上+数值
    private float CarSpeed;
    /// <summary>
    /// The most recent normal car and its popup image, kept as fields between steps of
    /// GenNormalCar.
    /// </summary>
    private Transform CarGO;
    private Image image;
}
