/*
 * Loads and holds the shared assets and state that car spawners read. Start loads nine car
 * prefabs, the gold car and money-text prefabs, and three food sprites per house from Resources,
 * and finds the pool on an object named PoolMgr; spawners need this done before they spawn. Static
 * flags set elsewhere steer spawn rates, intervals, popups and rewards. Cars are tracked by ID in
 * AllCarDic, and gold cars also in GoldCarList; RemoveCar and RemoveGoldCar despawn them through
 * the pool.
 */
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 生成器管理类
/// </summary>
public class SpawnMgr : MonoBehaviour {

    /// <summary>
    /// Null until Start finds the pool.
    /// </summary>
    public static SpawnPool _SpawnPool;

    //所有的基本汽车预设体
    [HideInInspector]
    public static GameObject[] Car_PrefabArray = new GameObject[9];
    //那三种house精灵数组
    public static Sprite[] House_01_Array = new Sprite[3];
    /// <summary>
    /// Each house array has three slots, filled from that house's Item1 to Item3.
    /// </summary>
    public static Sprite[] House_02_Array = new Sprite[3];
    public static Sprite[] House_03_Array = new Sprite[3];

    //黄金车预设体
    public static GameObject GoldCarPrefab;
    //文本预设体
    public static GameObject MoneyTextPrefab;

    //表情精灵
    public static Sprite SmileSprite;
    public static Sprite LoveSprite;

    //生成的汽车的增大比例
    [HideInInspector]
    public static float CavaseScale = 0.0003f;

    //汽车的自增ID
    public static int CarID = 0;
    //存储当前在场景正在活动的车的字典
    public static Dictionary<int, SWS.splineMove> AllCarDic = new Dictionary<int, SWS.splineMove>();
    /// <summary>
    /// Gold cars are also kept here so that RemoveGoldCar can despawn them together.
    /// </summary>
    public static List<Car> GoldCarList = new List<Car>();

    //汽车的初始速度
    public static float[] CarOrgSpeed_Arry;

    //生成汽车是否100%
    [HideInInspector]
    public static bool Is100GenCar = false;
    //生成汽车是否0%
    [HideInInspector]
    public static bool IsZeroGenCar = false;
    //屏幕是否被触摸
    [HideInInspector]
    public static bool IsTouch = false;
    //生成弹出的机率是否100%
    [HideInInspector]
    public static bool Is100PopUp = false;
    //时间是否为3倍
    [HideInInspector]
    public static bool IsThreeTimeGold = false;
    //汽车生成时间是否减半
    [HideInInspector]
    public static bool IsCarTimeHalf = false;
    //三个房子是否被单击
    public static bool IsHouseClick = false;
    //黄金车是否被点击
    public static bool IsGoldCarClick = false;
    //是否正在生成黄金车
    public static bool IsGenGoldCar = true;
    //黄金车连续生成的次数
    public static float GoldCarContinusTimes = 0;

    /// <summary>
    /// Written as a coroutine but yields only once, after all loading is done.
    /// </summary>
    IEnumerator Start ()
    {
        //所有的汽车
        for (int i = 0; i < Car_PrefabArray.Length; i++)
        {
            // Example: i = 0 gives "Prefabs/Car/Car_01" and i = 8 gives "Car_09".
            string CarPath = string.Format("Prefabs/Car/Car_0{0}", i + 1);
            Car_PrefabArray[i] = Resources.Load<GameObject>(CarPath);
        }

        // GameObject.Find returns null when no object has that name, and the GetComponent call
        // then throws.
        _SpawnPool = GameObject.Find("PoolMgr").GetComponent<SpawnPool>();

        GoldCarPrefab = Resources.Load<GameObject>("Prefabs/Car/Gold");

        MoneyTextPrefab = Resources.Load<GameObject>("Prefabs/Other/MoneyText");

        //House
        HouseDescData _HouseData_01 = GameManager._DataMgr.GetHouseDescData(1);
        HouseDescData _HouseData_02 = GameManager._DataMgr.GetHouseDescData(2);
        HouseDescData _HouseData_03 = GameManager._DataMgr.GetHouseDescData(3);
        // Each sprite path is "Food/" plus an item name from the house data; Resources.Load
        // returns null for a missing asset.
        House_01_Array[0] = Resources.Load<Sprite>(string.Format("Food/{0}",_HouseData_01.Item1));
        House_01_Array[1] = Resources.Load<Sprite>(string.Format("Food/{0}", _HouseData_01.Item2));
        House_01_Array[2] = Resources.Load<Sprite>(string.Format("Food/{0}", _HouseData_01.Item3));

        House_02_Array[0] = Resources.Load<Sprite>(string.Format("Food/{0}", _HouseData_02.Item1));
        House_02_Array[1] = Resources.Load<Sprite>(string.Format("Food/{0}", _HouseData_02.Item2));
        House_02_Array[2] = Resources.Load<Sprite>(string.Format("Food/{0}", _HouseData_02.Item3));

        House_03_Array[0] = Resources.Load<Sprite>(string.Format("Food/{0}", _HouseData_03.Item1));
        House_03_Array[1] = Resources.Load<Sprite>(string.Format("Food/{0}", _HouseData_03.Item2));
        House_03_Array[2] = Resources.Load<Sprite>(string.Format("Food/{0}", _HouseData_03.Item3));

        SmileSprite = Resources.Load<Sprite>("Food/Smile");
        LoveSprite = Resources.Load<Sprite>("Food/Love");

        yield return null;
    }

    private void Update()
    {
        // The gold car bonus lasts GoldCarContinusTimes seconds; then gold cars may come again.
        if (IsGoldCarClick)
        {
            // When the time runs out, the flag is cleared and the house particle stops. The
            // counter is left at or below zero until it is set again.
            GoldCarContinusTimes -= Time.deltaTime;
            if (GoldCarContinusTimes <= 0)
            {
                IsGoldCarClick = false;
                GameManager._HouseMgr.StopHouseWithGoldCar_Particle();
            }
        }
    }

    /// <summary>
    /// 移除指定ID车
    /// </summary>
    /// <param name="ID"></param>
    public static void RemoveCar(int ID)
    {
        // An unknown ID is ignored. An inactive car is not despawned but is still dropped from the
        // dictionary.
        if (AllCarDic.ContainsKey(ID))
        {
            Transform CarTrans = AllCarDic[ID].transform;
            if (CarTrans.gameObject.activeInHierarchy)
            {
                _SpawnPool.Despawn(CarTrans);
            }
            AllCarDic.Remove(ID);
        }
    }

    /// <summary>
    /// 移除黄金车
    /// </summary>
    public static void RemoveGoldCar()
    {
        // Only active cars are despawned, but the list is cleared either way.
        for (int i = 0; i < GoldCarList.Count; i++)
        {
            if (GoldCarList[i].transform.gameObject.activeInHierarchy)
            {
                _SpawnPool.Despawn(GoldCarList[i].transform);
            }
        }
        GoldCarList.Clear();
    }

    /// <summary>
    /// 让场景上的汽速度变为原始汽车速度的一半
    /// </summary>
    public static void SetAllCarSpeed()
    {
        foreach (KeyValuePair<int, SWS.splineMove> _Kvp in AllCarDic)
        {
            // Halves each car's stored CarSpeed rather than its current speed, so repeated calls
            // give half again and not a quarter. The two toggles below use child 1 and then child
            // 1, a different branch from the one ResetCarPar switches.
            _Kvp.Value.ChangeSpeed(_Kvp.Value.GetComponent<Car>().CarSpeed / 2);
            //灰的
            _Kvp.Value.transform.GetChild(1).GetChild(1).GetChild(0).gameObject.SetActive(false);
            //黄的
            _Kvp.Value.transform.GetChild(1).GetChild(1).GetChild(1).gameObject.SetActive(true);
        }
    }
}
