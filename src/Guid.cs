/*
 * Runs a one-time tutorial as a chain of four panels, each sliding in from the right to the
 * resting position and out to the left, where it is destroyed. Clicks move the chain forward:
 * house level-up, then earnings level-up, then player level-up, then a bouncing 3D arrow. Each
 * step triggers the real main-view handler and sends a guide analytics event. The same component
 * also drives the first gold car sequence. Once started, it pushes every car's speed upward until
 * a Car clears IsFirstGenGoldCar at the "StopGoldCar" trigger.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Guid : MonoBehaviour
{
    public Transform Guid_01;
    public Transform Guid_02;
    public Transform Guid_02_Cell;
    public Transform Guid_02_Arrow;
    public Text HouseLevelText;
    public Text HouseCostText;
    public Transform Guid_03;
    public Transform Guid_03_Cell;
    public Transform Guid_03_Arrow;
    public Text GainLevelText;
    public Text GainCostText;
    public Transform Guid_04;
    public Transform LevelUp_Btn;
    public GameObject ThreeD_Arrow;

    /// <summary>
    /// Set in Awake. Car checks it for null before reading IsFirstGenGoldCar.
    /// </summary>
    public static Guid Instane;
    [HideInInspector]
    public bool IsFirstGenGoldCar = true;




    [HideInInspector]
    public bool IsGuid_Finish_PlayerLevelUp;
    [HideInInspector]
    public bool IsGuid_GoldCar_Click;
    [HideInInspector]
    public bool IsGuid_Finish_3D_Arrow;
    [HideInInspector]
    public bool IsStartingCutCarSpeed;



    private float TransWidth;
    /// <summary>
    /// Stays 1 until ShowGuid_02 sets it to 2, so OnGuidClick advances only once.
    /// </summary>
    private int CurState = 1;
    private Vector3 OrgVec3;
    private Vector3 StatyVec;
    private Vector3 TargetVec3;
    private Vector3 RecordGuid_02_Pos;
    private Vector3 Guid_03_ArrowPos;
    private Vector3 ThreeD_ArrowJumpPos;
    private Transform BG;





    private void Awake()
    {
        Instane = this;

        TransWidth = transform.GetComponent<RectTransform>().rect.width;
        // Both off-screen points lie one panel width plus 10 units from the resting position. For
        // example, with x = 0 and a width of 800, OrgVec3.x is 810 and TargetVec3.x is -810.
        OrgVec3 = new Vector3(10 + transform.localPosition.x + TransWidth, transform.localPosition.y,0);
        TargetVec3 = new Vector3(transform.localPosition.x - TransWidth - 10, transform.localPosition.y,0);
        StatyVec = transform.localPosition;

        // The first child is the background, which is hidden when the player level-up step is
        // clicked.
        BG = transform.GetChild(0);
    }

    private void Start()
    {
        // Disables the first house's collider. Nothing in this class turns it back on.
        GameManager._HouseMgr.HouseTrans[0].transform.GetComponent<BoxCollider>().enabled = false;
    }

    public void OnGuidClick() {

        ADMgr.Instance.SendGameEven_User_Guide("main_enter");
        if (CurState==1)
        {
            ShowGuid_02();
        }
       
    }

    /// <summary>
    /// Entry point of the tutorial. It parks all four panels off to the right, resets the state and
    /// slides the first panel in.
    /// </summary>
    public void SetGuidsPos() {
        Guid_01.transform.localPosition = OrgVec3;
        Guid_02.transform.localPosition = OrgVec3;
        Guid_03.transform.localPosition = OrgVec3;
        Guid_04.transform.localPosition = OrgVec3;
        CurState = 1;

        ShowGuid_01();
    }

    public void ShowGuid_01()
    {
        Guid_01.gameObject.SetActive(true);
        Guid_01.DOLocalMove(StatyVec, 0.3f);
    }

    private void ShowGuid_02()
    {
        CurState = 2;
        Guid_02.gameObject.SetActive(true);
        // Guid_01 is destroyed after it slides out, so the sequence cannot be replayed in the same
        // scene.
        Guid_01.DOLocalMove(TargetVec3, 0.3f).OnComplete(delegate
        {
            Destroy(Guid_01.gameObject);
        });
        Guid_02.DOLocalMove(StatyVec, 0.3f).OnComplete(SetGuid_02_Show_State);
       
    }

    private void SetGuid_02_Show_State()
    {
        Guid_02_Cell.gameObject.SetActive(true);
        HouseLevelText.text = string.Format("LEVEL{0}", GameManager._DataMgr._PlayerData.HouseLevel);
        int Money = GameManager._DataMgr.GetLevelData(GameManager._DataMgr._PlayerData.HouseLevel).TotalLevel_Gold;
        HouseCostText.text = GameManager.Instance.MoneyExchange(Money);



        Guid_02_Arrow.gameObject.SetActive(true);
        // Started by name so that Guid_02_HouseLevel can stop it by the same name. A coroutine
        // started from an IEnumerator cannot be stopped that way.
        StartCoroutine("Guid_02_ArrowJump");
    }

    private IEnumerator Guid_02_ArrowJump()
    {
        RecordGuid_02_Pos = Guid_02_Arrow.position;
        while (Guid_02_Arrow!=null)
        {
            // Each pass jumps to the same point, 4 units above the recorded start, with 3 hops
            // over 1.5 seconds. The 1.5-second wait chains the jumps back to back.
            Guid_02_Arrow.DOJump(RecordGuid_02_Pos + new Vector3(0, 4, 0), 50, 3, 1.5f);
            yield return new WaitForSeconds(1.5f);
        }
    }

    public void Guid_02_HouseLevel()
    {
        StopCoroutine("Guid_02_ArrowJump");
        Guid_02_Arrow.gameObject.SetActive(false);
        Guid_02_Cell.gameObject.SetActive(false);
        // Fires the real house level-up as though the player had tapped it. The next panel follows
        // one second later.
        UI_MainView.Instance.OnHouseLevelUpClick();
        StartCoroutine(LaterShow_Guid_03());
    }

    private IEnumerator LaterShow_Guid_03()
    {
        yield return new WaitForSeconds(1.0f);
        Guid_03.gameObject.SetActive(true);
        ADMgr.Instance.SendGameEven_User_Guide("upgrade_house");

        Guid_02.DOLocalMove(TargetVec3, 0.3f).OnComplete(delegate
        {
            Destroy(Guid_02.gameObject);
        });
        Guid_03.DOLocalMove(StatyVec, 0.3f).OnComplete(SetGuid_03_Show_State);
    }

    private void SetGuid_03_Show_State()
    {
        Guid_03_Cell.gameObject.SetActive(true);
        Guid_03_Arrow.gameObject.SetActive(true);
        // Shows the earnings gain for the current reward level. The cost is the random-level gold
        // plus the reward-level gold, so 100 and 50 display as 150.
        int Money = GameManager._DataMgr.GetLevelData(GameManager._DataMgr._PlayerData.CarRewardLevel).CarRewar_Property;
        GainLevelText.text = string.Format("+{0}", GameManager.Instance.MoneyExchange(Money));
        Money = GameManager._DataMgr.GetLevelData(GameManager._DataMgr._PlayerData.CarRandomLevel).CarRandom_Gold + GameManager._DataMgr.GetLevelData(GameManager._DataMgr._PlayerData.CarRewardLevel).CarReward_Gold;
        GainCostText.text = GameManager.Instance.MoneyExchange(Money);

        StartCoroutine("Guid_03_ArrowJump");

    }

    private IEnumerator Guid_03_ArrowJump()
    {
        Guid_03_ArrowPos = Guid_03_Arrow.position;
        while (Guid_03_Arrow != null)
        {
            Guid_03_Arrow.DOJump(Guid_03_ArrowPos + new Vector3(0, 5, 0), 50, 3, 1.5f);
            yield return new WaitForSeconds(1.5f);
        }
    }
    public void OnGainLevelUp_Click()
    {
        StopCoroutine("Guid_03_ArrowJump");
        Guid_03_Arrow.gameObject.SetActive(false);
        Guid_03_Cell.gameObject.SetActive(false);
        UI_MainView.Instance.OnGainLevelUpClick();

        StartCoroutine("LaterShow_Guid04");
    }

    private IEnumerator LaterShow_Guid04()
    {
        yield return new WaitForSeconds(1.0f);
        ADMgr.Instance.SendGameEven_User_Guide("upgrade_earning");

        Guid_03.DOLocalMove(TargetVec3, 0.3f).OnComplete(delegate
        {
            Destroy(Guid_03.gameObject);
        });

        Guid_04.gameObject.SetActive(true);
        Guid_04.DOLocalMove(StatyVec, 0.3f).OnComplete(SetGuid_04_Show_State);
       
    }



    private void SetGuid_04_Show_State()
    {
        StopCoroutine("LaterShow_Guid04");
        LevelUp_Btn.gameObject.SetActive(true);

        StartCoroutine(LevelTextDoScale());
    }

    private IEnumerator LevelTextDoScale()
    {
        // Waits until the button is active in the hierarchy. After that it pulses between 0.8 and
        // full scale, one cycle every 0.5 seconds.
        yield return new WaitUntil(() => LevelUp_Btn.gameObject.activeInHierarchy);
        while (LevelUp_Btn!=null)
        {
            LevelUp_Btn.DOScale(Vector3.one * 0.8f, 0.25f);
            yield return new WaitForSeconds(0.25f);
            LevelUp_Btn.DOScale(Vector3.one, 0.25f);
            yield return new WaitForSeconds(0.25f);
        }
    }

    public void OnPlayerLevel_Up_Click()
    {
        MusicController.Instance.PlayMusicEff("btn");
        // Removes the last panel and the background, then opens the level-up view and starts the
        // 3D arrow step.
        Destroy(Guid_04.gameObject);
        BG.gameObject.SetActive(false);
        GameManager._UiPanelManager.ShowUI(UiId.Player_Level_up_View);
        StartCoroutine("Show3D_TapHouse");
    }

    private IEnumerator Show3D_TapHouse()
    {
        // Waits for ThreeD_Arrow to become active. It then bounces until IsGuid_Finish_3D_Arrow is
        // set, with a 0.5-second pause between 1.5-second jumps.
        yield return new WaitUntil(() => ThreeD_Arrow.activeInHierarchy);
        ThreeD_ArrowJumpPos = ThreeD_Arrow.transform.position;
        while(!IsGuid_Finish_3D_Arrow)
        {
            ThreeD_Arrow.transform.DOJump(ThreeD_ArrowJumpPos + Vector3.up * 0.15f, 1f, 2, 1.5f);
            yield return new WaitForSeconds(2.0f);
        }

    }
    /// <summary>
    /// Must be started as a coroutine by the caller. If the gold car hasn't been clicked, it sets
    /// SpawnMgr.IsZeroGenCar and waits 4.5 seconds. In every case the speed change begins one
    /// second after that.
    /// </summary>
    public IEnumerator ShowGoldCar()
    {
        if (!IsGuid_GoldCar_Click)
        {
            SpawnMgr.IsZeroGenCar = true;
            yield return new WaitForSeconds(4.5f);
        }
        StartCoroutine(StartCutSpeed());
    }

    private IEnumerator StartCutSpeed()
    {
        yield return new WaitForSeconds(1);
        IsStartingCutCarSpeed = true;

        
    }

    private void Update()
    {

        // Runs only between StartCutSpeed setting its flag and a Car clearing IsFirstGenGoldCar.
        if (IsStartingCutCarSpeed&&IsFirstGenGoldCar)
        {
            foreach (var item in SpawnMgr.AllCarDic)
            {
                if (item.Value)
                {
                    // Moves each speed a tiny fraction of the way toward 10000. At speed 10 and
                    // 0.016-second frames, t is 0.000016, which adds about 0.16 per frame.
                    item.Value.ChangeSpeed(Mathf.Lerp(item.Value.speed, 10000f, Time.deltaTime * 0.001f));
                }
            }
        }
    }

}
