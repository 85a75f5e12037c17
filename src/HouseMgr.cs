/*
 * Builds the houses from the saved HouseLevel, plays per-level animations and effects, and frames
 * the cameras on the current house. Start finds each house's layer-9 base pieces and its effect
 * objects by fixed child paths. SetUpHouse and OnHouseLevelUp decide the house index and the piece
 * from the level by dividing it by ten. CurHouseIndex is the state most methods share: the effect
 * play loops light every house up to it, and the camera offsets are scaled by it. A house click
 * bounces the bases with DOTween and sets SpawnMgr.IsHouseClick, which Update turns into a
 * half-second car speed change.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HouseMgr : MonoBehaviour
{
    /// <summary>
    /// One entry per house, with index equal to house index; each root's children are the pieces
    /// shown level by level, and its parent's child 1 holds that house's effect objects.
    /// </summary>
    public SpawnCar[] HouseTrans;
    /// <summary>
    /// Per-house Animation, with clips named "1" to "10" after the piece or level they play.
    /// </summary>
    public Animation[] HouseAnima;
    /// <summary>
    /// Set in Start to the number of houses in HouseTrans, and used to size every effect array.
    /// </summary>
    [HideInInspector]
    public int HouseCount;
    private int CurHouseCount;
    private int CurHouseIndex;
    /// <summary>
    /// House the UI and MoveCameraInUI point at; SetUpHouse and OnComfirClick keep it equal to
    /// CurHouseIndex.
    /// </summary>
    public int StayHouseIndex;
    /// <summary>
    /// 房子的x坐标数
    /// </summary>
    [HideInInspector]
    public int HouseTransPosXLenth;
    public GameObject[] HouseLevelUp_AnyLevel_Array;
    private GameObject[] HouseLevelUp_10_Par_Array;
    private ParticleSystem[] SpeedLevelUp_Array;
    private ParticleSystem[] Gain_LevelUp_Array;
    private ParticleSystem[] CarTimeRate_Array;
    private ParticleSystem[] Fame_LevelUp_Array;
    private ParticleSystem[] PopUp_Array;
    private ParticleSystem[] HouseWith_GoldCar_Lighting;
    private ParticleSystem[] HouseSpeed;
    private ParticleSystem[] CashMoney;
    /// <summary>
    /// X positions of the active houses only, rebuilt by SetUpCurHouseCount whenever a house is
    /// shown.
    /// </summary>
    [HideInInspector]
    public List<float> HouseTransPosXList = new List<float>();
    private List<Transform> HouseBaseList = new List<Transform>();
    /// <summary>
    /// Rest positions of the bases, matched by index to HouseBaseList; OnHouseClick snaps each
    /// active base back to its entry before bouncing it.
    /// </summary>
    [HideInInspector]
    public List<Vector3> HouseBasePos = new List<Vector3>();
    private List<Vector3> RecordHouseTweerList = new List<Vector3>();
    /// <summary>
    /// Seconds left in the click boost; OnHouseClick resets it to 0.5 and Update ends the boost
    /// when it drops below zero.
    /// </summary>
    private float GiveSpeedTimer = 0.5f;
    /// <summary>
    /// Lets Update apply the halved car speed once per click instead of every frame.
    /// </summary>
    private bool IsSetSpeed = true;
    private float HouseLevelUp_Any_Timer;
    private bool IsPlayHouseLevelUp_Any;
    /// <summary>
    /// Bounce height and the duration of each half of the bounce, in world units and seconds.
    /// </summary>
    private float MoveY = 0.15f;
    private float MoveTimer = 0.15f;
    /// <summary>
    /// Time since the last replay of the click particles; Update replays them each time it passes
    /// 0.2 s.
    /// </summary>
    private float InterRate;
    public bool CanLevelUp = true;
    void Start()
    {
        // Layer 9 marks a base piece; both children and grandchildren of every house are searched,
        // and Contains keeps a piece from being added twice.
        HouseCount = HouseTrans.Length;
        HouseTransPosXLenth = HouseTransPosXList.Count;
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            for (int j = 0; j < HouseTrans[i].transform.childCount; j++)
            {
                if (HouseTrans[i].transform.GetChild(j).gameObject.layer == 9 && !HouseBaseList.Contains(HouseTrans[i].transform.GetChild(j)))
                {
                    HouseBaseList.Add(HouseTrans[i].transform.GetChild(j));
                }
                Transform child = HouseTrans[i].transform.GetChild(j);
                for (int m = 0; m < child.childCount; m++)
                {
                    if (child.GetChild(m).gameObject.layer == 9 && !HouseBaseList.Contains(child.GetChild(m)))
                    {
                        HouseBaseList.Add(child.GetChild(m));
                    }
                }
            }
        }
        // The effects are found by position in the hierarchy, so reordering children under a
        // house's parent breaks these lookups: child 1 of the parent holds them, child 0 is the
        // any-level object, child 1 the level-10 object, and children 2 to 9 each hold a
        // ParticleSystem three levels down.
        HouseLevelUp_AnyLevel_Array = new GameObject[HouseCount];
        HouseLevelUp_10_Par_Array = new GameObject[HouseCount];
        SpeedLevelUp_Array = new ParticleSystem[HouseCount];
        Gain_LevelUp_Array = new ParticleSystem[HouseCount];
        CarTimeRate_Array = new ParticleSystem[HouseCount];
        Fame_LevelUp_Array = new ParticleSystem[HouseCount];
        PopUp_Array = new ParticleSystem[HouseCount];
        HouseWith_GoldCar_Lighting = new ParticleSystem[HouseCount];
        HouseSpeed = new ParticleSystem[HouseCount];
        CashMoney = new ParticleSystem[HouseCount];
        for (int i = 0; i < HouseTrans.Length; i++)
            HouseLevelUp_AnyLevel_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(0).gameObject;
        for (int i = 0; i < HouseTrans.Length; i++)
            HouseLevelUp_10_Par_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(1).gameObject;
        for (int i = 0; i < HouseTrans.Length; i++)
            SpeedLevelUp_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        for (int i = 0; i < HouseTrans.Length; i++)
            Gain_LevelUp_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        for (int i = 0; i < HouseTrans.Length; i++)
            CarTimeRate_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(4).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        for (int i = 0; i < HouseTrans.Length; i++)
            Fame_LevelUp_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(5).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        for (int i = 0; i < HouseTrans.Length; i++)
            PopUp_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(6).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        for (int i = 0; i < HouseTrans.Length; i++)
            HouseWith_GoldCar_Lighting[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(7).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        for (int i = 0; i < HouseTrans.Length; i++)
            HouseSpeed[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(8).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        for (int i = 0; i < HouseTrans.Length; i++)
            CashMoney[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(9).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
    }

    #region Particle
    /// <summary>
    /// 播放任意等级升级粒子
    /// </summary>
    private void PlayHouseLevelUp_Any_Paricle()
    {
        // Update hides this object again 4 s later; restarting resets the timer so the 4 s count
        // from the latest call.
        HouseLevelUp_AnyLevel_Array[CurHouseIndex].SetActive(true);
        IsPlayHouseLevelUp_Any = true;
        HouseLevelUp_Any_Timer = 0;
    }

    /// <summary>
    /// 播放10等级粒子
    /// </summary>
    private void PlayHouseLevelUp_10_Paricle()
    {
        // Also starts the any-level effect, so both play together on the same house.
        HouseLevelUp_10_Par_Array[CurHouseIndex].SetActive(true);
        PlayHouseLevelUp_Any_Paricle();
    }

    /// <summary>
    /// 速度升级粒子
    /// </summary>
    public IEnumerator PlaySpeedLevelUp_Paricle(bool IsNeedAutoStop)
    {
        // Only houses up to and including CurHouseIndex are lit; with CurHouseIndex 1, houses 0
        // and 1 play and house 2 stays dark.
        for (int i = 0; i < SpeedLevelUp_Array.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                SpeedLevelUp_Array[i].gameObject.SetActive(true);
                SpeedLevelUp_Array[i].Play(true);
            }
        }
        // With auto stop, the effect runs 1.5 s and then goes through the same stop method as a
        // manual stop.
        if (IsNeedAutoStop)
        {
            yield return new WaitForSeconds(1.5f);
            StopSpeedLevelUp_Paricle();
        }       
    }
    /// <summary>
    /// 停止播放速度升级粒子
    /// </summary>
    public void StopSpeedLevelUp_Paricle()
    {
        // While SpawnMgr.IsCarTimeHalf is set, the stop is skipped and the effect keeps playing;
        // otherwise every house is stopped, not only the lit ones.
        if(!SpawnMgr.IsCarTimeHalf)
        for (int i = 0; i < SpeedLevelUp_Array.Length; i++)
        {
            SpeedLevelUp_Array[i].Stop(true);
        }      
    }
    /// <summary>
    /// 播放收益升级粒子
    /// </summary>
    public IEnumerator PlayGainLevelUp_Paricle(bool IsNeedAutoStop)
    {
        for (int i = 0; i < Gain_LevelUp_Array.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                Gain_LevelUp_Array[i].gameObject.SetActive(true);
                Gain_LevelUp_Array[i].Play(true);
            }
        }

        // Auto stop waits 2 s; CheckParticelState passes false so the effect stays on while the
        // boost lasts.
        if (IsNeedAutoStop)
        {
            yield return new WaitForSeconds(2f);
            StopGainLevelUp();
        }
    }
    /// <summary>
    /// 停止播放收益升级粒子
    /// </summary>
    public void StopGainLevelUp()
    {
        // Skipped while SpawnMgr.IsThreeTimeGold is set, so the gain effect outlives the auto stop
        // during that boost.
        if(!SpawnMgr.IsThreeTimeGold)
        for (int i = 0; i < Gain_LevelUp_Array.Length; i++)
        {
            Gain_LevelUp_Array[i].Stop(true);
        }
    }
    /// <summary>
    /// 播放出车频率粒子
    /// </summary>
    public void PlayCarTimeRate_Particle()
    {
        // Lights the houses up to CurHouseIndex; StopCarTimeRate_Particle stops every house.
        for (int i = 0; i < CarTimeRate_Array.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                CarTimeRate_Array[i].gameObject.SetActive(true);
                CarTimeRate_Array[i].Play(true);
            }
        }
    }
    /// <summary>
    /// 停止播放出车频率粒子
    /// </summary>
    public void StopCarTimeRate_Particle()
    {
        // Stops every house, including any not yet unlocked.
        for (int i = 0; i < CarTimeRate_Array.Length; i++)
        {
            CarTimeRate_Array[i].Stop(true);
        }
    }
    /// <summary>
    /// 播放名声升级粒子
    /// </summary>
    public void PlayFame_LevelUp_Paricle()
    {
        // No stop method exists here, so this effect ends on its own timing.
        for (int i = 0; i < Fame_LevelUp_Array.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                Fame_LevelUp_Array[i].gameObject.SetActive(true);
                Fame_LevelUp_Array[i].Play(true);
            }
        }
    }
    /// <summary>
    /// 播放弹出粒子
    /// </summary>
    public void PlayPopUp_Paricle()
    {
        // Stopped by StopPopUp_Paricle, which covers every house.
        for (int i = 0; i < PopUp_Array.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                PopUp_Array[i].gameObject.SetActive(true);
                PopUp_Array[i].Play(true);
            }
        }
    }
    /// <summary>
    /// 停止播放弹出粒子
    /// </summary>
    public void StopPopUp_Paricle()
    {
        for (int i = 0; i < PopUp_Array.Length; i++)
        {
            PopUp_Array[i].Stop(true);
        }
    }
    /// <summary>
    /// 播放金车触发粒子
    /// </summary>
    public void PlayHouseWithGoldCar_Particle()
    {
        // Stopped for every house by StopHouseWithGoldCar_Particle.
        for (int i = 0; i < HouseWith_GoldCar_Lighting.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                HouseWith_GoldCar_Lighting[i].gameObject.SetActive(true);
                HouseWith_GoldCar_Lighting[i].Play(true);
            }
        }
    }
    /// <summary>
    /// 停止播放金车触发粒子
    /// </summary>
    public void StopHouseWithGoldCar_Particle()
    {
        for (int i = 0; i < HouseWith_GoldCar_Lighting.Length; i++)
        {
            HouseWith_GoldCar_Lighting[i].Stop(true);
        }
    }
    /// <summary>
    /// 播放点击房子加速粒子
    /// </summary>
    public void PlayHouseSpeed_Particle()
    {
        // Update replays this every 0.2 s while the click boost runs, so the effect keeps
        // restarting during it.
        for (int i = 0; i < HouseSpeed.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                HouseSpeed[i].gameObject.SetActive(true);
                HouseSpeed[i].Play(true);
            }
        }
    }
    /// <summary>
    /// 停止播放点击房子加速粒子
    /// </summary>
    public void StopHouseSpeed_Particle()
    {
        for (int i = 0; i < HouseSpeed.Length; i++)
        {
            HouseSpeed[i].Stop(true);
        }
    }
    /// <summary>
    /// 钞票粒子
    /// </summary>
    public void PlayCashMoney_Particle(int _HouseIndex)
    {
        // Unlike the others, plays for one given house and does not activate its GameObject first.
        CashMoney[_HouseIndex].Play();
    }
    /// <summary>
    /// 获取房子的坐标
    /// </summary>
    private void SetUpCurHouseCount()
    {
        // Cleared first so the list mirrors only the houses active right now; inactive houses are
        // left out.
        HouseTransPosXList.Clear();
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            if (HouseTrans[i].gameObject.activeInHierarchy)
            {
                HouseTransPosXList.Add(HouseTrans[i].transform.position.x);
            }
        }
    }
    #endregion

    void Update()
    {
        // The click boost: while SpawnMgr.IsHouseClick is set, the first frame changes car speed
        // and swaps their child objects, and after 0.5 s everything is put back.
        if (SpawnMgr.IsHouseClick)
        {
            GiveSpeedTimer -= Time.deltaTime;
            // Counts up to 0.2 s and then replays the click particles; e.g. a 0.5 s boost replays
            // them twice.
            InterRate += Time.deltaTime;
            if (InterRate > 0.2f)
            {
                PlayHouseSpeed_Particle();
                InterRate = 0;
            }
            if (IsSetSpeed)
            {
                foreach (var item in SpawnMgr.AllCarDic)
                {
                    // Cars that have been destroyed but are still held in the dictionary test false
                    // and are skipped.
                    if (item.Value)
                    {
                        // ChangeSpeed gets half of the Car component's CarSpeed; the child under
                        // (1,0) at index 0 is hidden and the one at index 1 shown.
                        item.Value.ChangeSpeed(item.Value.GetComponent<Car>().CarSpeed / 2f);
                        item.Value.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
                        item.Value.transform.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
                    }
                }
                IsSetSpeed = false;
            }
            if (GiveSpeedTimer < 0)
            {
                // Clearing the flag ends the boost, so this block runs once per click.
                SpawnMgr.IsHouseClick = false;
                // While SpawnMgr.IsCarTimeHalf is set, cars keep the halved speed and the swapped
                // child objects.
                if (!SpawnMgr.IsCarTimeHalf)
                {
                    foreach (var item in SpawnMgr.AllCarDic)
                    {
                        if (item.Value)
                        {
                            item.Value.ChangeSpeed(item.Value.GetComponent<Car>().CarSpeed);
                            item.Value.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
                            item.Value.transform.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
                        }
                    }
                 }
                StopHouseSpeed_Particle();
            }
        }

        // Hides the any-level effect 4 s after PlayHouseLevelUp_Any_Paricle, for whatever house
        // CurHouseIndex names at that moment.
        if (IsPlayHouseLevelUp_Any)
        {
            HouseLevelUp_Any_Timer += Time.deltaTime;
            if (HouseLevelUp_Any_Timer >= 4)
            {
                IsPlayHouseLevelUp_Any = false;
                HouseLevelUp_Any_Timer = 0;
                HouseLevelUp_AnyLevel_Array[CurHouseIndex].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 记录房子坐标
    /// </summary>
    private void RecordHouseAnimPos()
    {
        // On a press of S, collects the world position of every layer-9 piece in the same child
        // and grandchild order Start uses and writes them to a text file.
        if (Input.GetKeyDown(KeyCode.S))
        {
            for (int i = 0; i < HouseTrans.Length; i++)
            {
                for (int j = 0; j < HouseTrans[i].transform.childCount; j++)
                {
                    if (HouseTrans[i].transform.GetChild(j).gameObject.layer == 9)
                        RecordHouseTweerList.Add(HouseTrans[i].transform.GetChild(j).position);
                    Transform child = HouseTrans[i].transform.GetChild(j);
                    for (int m = 0; m < child.childCount; m++)
                    {
                        if (child.GetChild(m).gameObject.layer == 9)
                            RecordHouseTweerList.Add(child.GetChild(m).position);
                    }
                }
            }
            // Each position becomes "x,y,z_"; e.g. (1, 2, 3) and (4, 5, 6) give "1,2,3_4,5,6_".
            string value = string.Empty;
            for (int i = 0; i < RecordHouseTweerList.Count; i++)
            {
                value = value + RecordHouseTweerList[i].x + "," + RecordHouseTweerList[i].y + "," + RecordHouseTweerList[i].z + "_";
            }
            SaveFile(value);
        }
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    private void SaveFile(string value)
    {
        // Writes under Application.dataPath in Resources/Data, overwriting any earlier file, as
        // UTF-8.
        string filePath = Application.dataPath + "/Resources/Data/RecordHouseAnim.txt";
        System.IO.File.WriteAllText(filePath, value, System.Text.Encoding.UTF8);
    }
    /// <summary>
    /// 设置当前房子的展示动画
    /// </summary>
    public IEnumerator SetUpHouse()
    {
        // Ten levels per house: level 23 gives house 2 with piece 3; a level that is a multiple of
        // ten, such as 20, belongs to the previous house, 1, which is then complete.
        int HouseLevel = GameManager._DataMgr._PlayerData.HouseLevel;
        int LeftNum = HouseLevel / 10;
        int RightNum = HouseLevel % 10;
        if (RightNum == 0)
        {
            LeftNum--;
        }
        StayHouseIndex = CurHouseIndex = LeftNum;
        // Every house up to LeftNum is shown; earlier houses get all their pieces at once and the
        // current one only as far as its level.
        for (int i = 0; i <= LeftNum; i++)
        {
            HouseTrans[i].gameObject.SetActive(true);
            HouseTrans[i].transform.GetChild(0).gameObject.SetActive(true);
            if (i == LeftNum)
            {
                if (RightNum == 0)
                {
                    // Full house: every child shown and clips "1" to "10" played; children past
                    // index 9 are shown without a clip.
                    for (int j = 0; j < HouseTrans[i].transform.childCount; j++)
                    {
                        HouseTrans[i].transform.GetChild(j).gameObject.SetActive(true);
                        if (j < 10)
                            HouseAnima[i].Play((j + 1).ToString());
                    }
                    SetRenderCarmerSize(7, true, false);
                }
                else
                {

                    // Pieces 0 to RightNum are shown, one per frame, each with its clip; for level
                    // 23 that is children 0 to 3 with clips "1" to "4".
                    for (int j = 0; j <= RightNum; j++)
                    {
                        HouseTrans[i].transform.GetChild(j).gameObject.SetActive(true);
                        if (j < 10)
                            HouseAnima[i].Play((j + 1).ToString());
                        yield return null;
                    }
                    // The camera is framed by the newest piece: level 23 gives ChildIndex 2.
                    SetRenderCarmerSize(RightNum - 1, true, false);
                }
            }
            else
            {
                for (int j = 0; j < HouseTrans[i].transform.childCount; j++)
                {
                    HouseTrans[i].transform.GetChild(j).gameObject.SetActive(true);
                    if (j < 10)
                        HouseAnima[i].Play((j + 1).ToString());
                }

                // Completed houses frame as if the top piece were shown; with several houses, the
                // last call, for the current house, is the one that sticks.
                SetRenderCarmerSize(7, true, false);
            }
        }
        // Runs after the loop so the x list holds every house just activated.
        GameManager._CarmerMgr.SetMaxPosX(CurHouseIndex);
        SetUpCurHouseCount();
    }

    public void OnHouseClick(int HouseID = 0)
    {
        // The guide step runs once: its flag blocks repeats, and it is skipped when Guid.Instane
        // is missing.
        if (Guid.Instane)
            if (!Guid.Instane.IsGuid_Finish_3D_Arrow)
            {
                Guid.Instane.IsGuid_Finish_3D_Arrow = true;
                Guid.Instane.ThreeD_Arrow.SetActive(false);
                ADMgr.Instance.SendGameEven_User_Guide("press_house");
                Guid.Instane.StopCoroutine("Show3D_TapHouse");
                Guid.Instane.StartCoroutine("ShowGoldCar");
            }
        // Starts the click boost Update runs; a new click during a boost resets its 0.5 s timer.
        SpawnMgr.IsHouseClick = true;
        IsSetSpeed = true;
        GiveSpeedTimer = 0.5f;
        // Snaps each active base back to its rest position first, so quick repeat clicks do not
        // leave bases raised.
        for (int i = 0; i < HouseBasePos.Count; i++)
        {
            if (HouseBaseList[i].gameObject.activeInHierarchy)
                HouseBaseList[i].position = HouseBasePos[i];
        }
        for (int i = 0; i < HouseBaseList.Count; i++)
        {
            if (HouseBaseList[i].gameObject.activeInHierarchy)
            {
                // Each active base rises MoveY above its rest position; the last base's tween gets
                // the callback that lowers all of them.
                HouseBaseList[i].DOMoveY(HouseBasePos[i].y + MoveY, MoveTimer).SetEase(Ease.InOutBounce);
            }
            if (i == HouseBaseList.Count - 1)
            {
                HouseBaseList[i].DOMoveY(HouseBasePos[i].y + MoveY, MoveTimer).SetEase(Ease.InOutBounce).OnComplete(OnHouse_Ania_Compete);
            }
        }
    }

    private void OnHouse_Ania_Compete()
    {
        // Lowers each active base by MoveY from where it is now, not from HouseBasePos.
        for (int i = 0; i < HouseBaseList.Count; i++)
        {
            if (HouseBaseList[i].gameObject.activeInHierarchy)
                HouseBaseList[i].DOMoveY(HouseBaseList[i].position.y - MoveY, MoveTimer).SetEase(Ease.InOutBounce);
        }
    }

    /// <summary>
    /// 房子升级
    /// </summary>
    public void OnHouseLevelUp(int HouseLevl)
    {
        // The first level of a new house (11, 21) skips the any-level effect; the new house plays
        // it after OnComfirClick.
        if ((HouseLevl - 1) % 10 != 0)
        {
            // Starts the any-level effect before the animation on every level except a new house's
            // first.
            PlayHouseLevelUp_Any_Paricle();
        }
        //如果是10的倍数 则是10级升级
        int RightNum = HouseLevl % 10;
        int LeftNum = HouseLevl / 10;
        if (RightNum == 0)
        {
            LeftNum--;
            RightNum = 10;
        }
        HouseAnima[LeftNum].Play(RightNum.ToString());
        OnHouseLevelUpAniFinish(HouseLevl, RightNum);
    }
    /// <summary>
    /// 房子升级动画结束回调
    /// </summary>
    private void OnHouseLevelUpAniFinish(int HouseLevel, int RightNum)
    {
        // RightNum here is 1 to 10, never 0, since OnHouseLevelUp turns 0 into 10; the piece shown
        // is the child at that index.
        if (HouseLevel <= 10)
        {
            if (RightNum != 0)
            {
                HouseTrans[CurHouseIndex].transform.GetChild(RightNum).gameObject.SetActive(true);
                SetRenderCarmerSize(RightNum - 1, true, true);
            }
            else
            {
                HouseTrans[CurHouseIndex].transform.GetChild(10).gameObject.SetActive(true);
            }
        }
        else if ((HouseLevel - 1) % 10 == 0)
        {
            GameManager._UiPanelManager.ShowUI(UiId.house_Level_up_Dialog, null);
        }
        else
        {
            if (RightNum != 0)
            {
                HouseTrans[CurHouseIndex].transform.GetChild(RightNum).gameObject.SetActive(true);
                SetRenderCarmerSize(RightNum - 1, true, true);
            }
            else
            {
                HouseTrans[CurHouseIndex].transform.GetChild(10).gameObject.SetActive(true);
                // This branch's else framing the full house applies only if RightNum is 0.
                SetRenderCarmerSize(7, true, true);
            }
        }
    }
    /// <summary>
    /// 跳转下一个房子
    /// </summary>
    public void OnComfirClick()
    {
        // The old house's any-level effect is hidden before the index moves, since Update only
        // hides the object at the current index.
        HouseLevelUp_AnyLevel_Array[CurHouseIndex].SetActive(false);
        CurHouseIndex++;
        StayHouseIndex = CurHouseIndex;
        GameManager._CarmerMgr.SetMaxPosX(CurHouseIndex);
        if (UI_MainView.Instance)
        {
            UI_MainView.Instance.UpdateHouseName(StayHouseIndex);
        }
        // The new house must be active before SetUpCurHouseCount so its x position is included.
        HouseTrans[CurHouseIndex].transform.gameObject.SetActive(true);
        SetUpCurHouseCount();
        HouseTrans[CurHouseIndex].transform.GetChild(0).gameObject.SetActive(true);
        HouseTrans[CurHouseIndex].transform.GetChild(1).gameObject.SetActive(true);
        // Replays the effects of any boosts still running, so the newly unlocked house shows them
        // too.
        CheckParticelState();
        StartCoroutine(LateMoveCamera());
    }
    /// <summary>
    /// 延迟移动摄像机
    /// </summary>
    IEnumerator LateMoveCamera()
    {
        // Waits 0.3 s, eases the camera to the new house framed for its first piece, then after
        // 0.75 s more plays the level-10 and any-level effects there.
        yield return new WaitForSeconds(0.3f);
        SetRenderCarmerSize(0, true, true);
        yield return new WaitForSeconds(0.75f);
        PlayHouseLevelUp_10_Paricle();
    }
    /// <summary>
    /// 检测粒子特效状态
    /// </summary>
    private void CheckParticelState()
    {
        if (SpawnMgr.IsThreeTimeGold)
        {
            StartCoroutine(PlayGainLevelUp_Paricle(false));
        }
        if (SpawnMgr.Is100PopUp)
        {
            PlayPopUp_Paricle();
        }
        if (SpawnMgr.IsCarTimeHalf)
        {
            StartCoroutine(PlaySpeedLevelUp_Paricle(false));
        }
        if (SpawnMgr.Is100GenCar)
        {
            PlayCarTimeRate_Particle();
        }
        if (SpawnMgr.IsGoldCarClick)
        {
            PlayHouseWithGoldCar_Particle();
        }
    }
    /// <summary>
    /// 移动摄像机
    /// </summary>
    /// <param name="IsNeedAnimat"></param>
    private void MoveCamera(bool IsNeedAnimat)
    {
        if (IsNeedAnimat)
        {
            // Each house sits 11.74 units further along negative x; house 2 is offset by -23.48.
            // Animated moves ease only the target transform over 0.3 s; otherwise both target and
            // main camera jump at once.
            GameManager._CarmerMgr.TargetCamerTrans.DOMove(GameManager._CarmerMgr.MainCameraOrgPos + new Vector3(CurHouseIndex * -11.74f, 0, 0), 0.3f).SetEase(Ease.Flash);
        }
        else
        {
            Vector3 TargetPos = GameManager._CarmerMgr.MainCameraOrgPos + new Vector3(CurHouseIndex * -11.74f, 0, 0);
            GameManager._CarmerMgr.TargetCamerTrans.position = TargetPos;
            GameManager._CarmerMgr.MainCarmerTrans.position = TargetPos;
        }

        // The render camera is placed without animation in both cases.
        GameManager._CarmerMgr.RenderCamer.transform.position = GameManager._CarmerMgr.RenderCameraOrgPos + new Vector3(CurHouseIndex * -11.74f, 0, 0);
    }
    private void SetRenderCarmerSize(int ChildIndex, bool IsNeedMoveMainCamera, bool IsNeedAnima)
    {
        // Only houses 0 to 2 have framings; for any other index nothing changes, including the
        // main camera move.
        switch (CurHouseIndex)
        {
            case 0:
                // Four framing bands by piece index: below 2, 2 to 4, 5 and 6, and 7 or more; a
                // negative index falls in the first band.
                if (ChildIndex < 2)
                {
                    SetCamera(1.9f, 1.37f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                else if (ChildIndex >= 2 && ChildIndex < 5)
                {
                    SetCamera(2.7f, 1.68f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                else if (ChildIndex >= 5 && ChildIndex < 7)
                {
                    SetCamera(3.6f, 2.0f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                else if (ChildIndex >= 7)
                {
                    SetCamera(4.5f, 2.34f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                break;
            case 1:
                if (ChildIndex < 2)
                {
                    SetCamera(1.7f, 1.3f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                else if (ChildIndex >= 2 && ChildIndex < 5)
                {
                    SetCamera(2.5f, 1.6f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                else if (ChildIndex >= 5 && ChildIndex < 7)
                {
                    SetCamera(3.6f, 2.0f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                else if (ChildIndex >= 7)
                {
                    SetCamera(4.5f, 2.3f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                break;
            case 2:
                if (ChildIndex < 2)
                {
                    SetCamera(1.8f, 1.3f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                else if (ChildIndex >= 2 && ChildIndex < 5)
                {
                    SetCamera(2.7f, 1.66f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                else if (ChildIndex >= 5 && ChildIndex < 7)
                {
                    SetCamera(3.7f, 2.0f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                else if (ChildIndex >= 7)
                {
                    SetCamera(4.6f, 2.43f, IsNeedMoveMainCamera, IsNeedAnima);
                }
                break;
        }
    }
    private void SetCamera(float size, float posY, bool isNeedMoveMainCamera, bool IsNeedAnimat)
    {
        if (isNeedMoveMainCamera)
        {
            MoveCamera(IsNeedAnimat);
        }
        // Sets the render camera's orthographic size and its local y, keeping local x and z.
        GameManager._CarmerMgr.RenderCamer.orthographicSize = size;
        GameManager._CarmerMgr.RenderCamer.transform.localPosition = new Vector3(GameManager._CarmerMgr.RenderCamer.transform.localPosition.x
            , posY,
           GameManager._CarmerMgr.RenderCamer.transform.localPosition.z);
    }

    /// <summary>
    /// 移动摄像机至当前房子
    /// </summary>
    public void MoveCameraInUI()
    {
        // Uses StayHouseIndex and moves only the target transform, eased over 0.3 s.
        GameManager._CarmerMgr.TargetCamerTrans.DOMove(GameManager._CarmerMgr.MainCameraOrgPos + new Vector3(StayHouseIndex * -11.74f, 0, 0), 0.3f).SetEase(Ease.Flash);
    }
}
