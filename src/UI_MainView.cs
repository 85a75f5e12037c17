/*
 * Runs the main screen: it shows gold and the two bottom upgrades, fills the play-time exp bar
 * each frame, and times the super star button. UIPanelManager calls OnInit once and OnShow on each
 * showing; OnShow resets the buttons, loads exp from PlayerData and refreshes every label.
 * Upgrades take their cost from PlayerData, raise the levels in both PlayerData and
 * _AddPlayerData, and then call UpdateGlodeText(0), which refreshes the labels and button states
 * through CheckBottomBtnStaTe. The star button is driven by Invoke and CancelInvoke on
 * ShowSuperStarBtn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main screen: gold, the play-time level and its exp bar, the house name, the two bottom
/// upgrades (house and gain) and the super star button.
/// </summary>
public class UI_MainView : UIBase
{
    public static UI_MainView Instance;

    public Text GoldText;
    public Text TimeLevelText;
    public Text HouseNameText;
    public Text HouseLevelText;
    public Text HouseCostText;
    public Text GainLevelText;
    public Text GainCostText;
    public Image ExpImage;
    public Button HouseLevelUpBtn;
    public Button GainLevelUpBtn;
    public Button TimeLevelUpBtn;
    public Button SuperStarBtn;
    public GameObject HouseLockGo;
    public GameObject SuperStarCar;
    /// <summary>
    /// Both are in seconds, as Invoke takes them.
    /// </summary>
    public float SuperStarTime = 60;
    public float SuperStarCarTime = 120;

    [HideInInspector]
    public SuprerStar _SuprerStar;
    [HideInInspector]
    public Sprite SuperStarSp;

    /// <summary>
    /// Seconds played toward the next level. Loaded by GetPlayerExp and written back only by
    /// SetPlayerExp.
    /// </summary>
    private float PlayerExp;
    /// <summary>
    /// Set once exp reaches the level's Game_level, and it stops the filling until ResetLevelUpBtn
    /// clears it.
    /// </summary>
    private bool IsLevelUpReady;

    /// <summary>
    /// UIPanelManager caches the panel, so this runs once and each listener is added once. Instance
    /// stays null until the view is first shown.
    /// </summary>
    public override void OnInit()
    {
        Instance = this;
        HouseLevelUpBtn.onClick.AddListener(OnHouseLevelUpClick);
        GainLevelUpBtn.onClick.AddListener(OnGainLevelUpClick);
        TimeLevelUpBtn.onClick.AddListener(OnTimeLevelUpClick);
        SuperStarBtn.onClick.AddListener(OnSuperStarClick);
    }

    public override void OnShow(string value = null)
    {
        TimeLevelUpBtn.gameObject.SetActive(false);
        SuperStarBtn.gameObject.SetActive(false);
        SuperStarCar.SetActive(false);
        GetPlayerExp();
        UpdateTimeLevel();
        UpdateHouseName(GameManager._HouseMgr.StayHouseIndex);
        UnLockLeftBtn();
        // Adding zero only refreshes the gold label and the bottom buttons.
        UpdateGlodeText(0);
        // Starts the countdown to the first star button, SuperStarTime seconds away.
        InvokSuperStar(false);
    }

    private void Update()
    {
        // Exp is play time in seconds. It fills until the level-up is ready, and only while the
        // table has a row for the next level.
        if (!IsLevelUpReady && DataMgr.ExpDic.ContainsKey(GameManager._DataMgr._PlayerData.PlayerLevel + 1))
        {
            PlayerExp += Time.deltaTime;
            int GameLevel = GameManager._DataMgr.GetPlayerExpData().Game_level;
            // For example, with a Game_level of 120 and 30 seconds played the bar is 0.25 full;
            // the button appears once PlayerExp reaches 120.
            ExpImage.fillAmount = PlayerExp / GameLevel;
            if (PlayerExp >= GameLevel)
            {
                IsLevelUpReady = true;
                TimeLevelUpBtn.gameObject.SetActive(true);
            }
        }
    }

    private void OnTimeLevelUpClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        // This only opens the level-up view; the player's level is not changed here.
        GameManager._UiPanelManager.ShowUI(UiId.Player_Level_up_View);
    }

    private void OnSuperStarClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        // The button is hidden before the dialog opens. "F" picks the dialog's first state,
        // whereas ReOpenSuperStatPanel passes "T".
        SuperStarBtn.gameObject.SetActive(false);
        GameManager._UiPanelManager.ShowUI(UiId.Super_star_Dialog, "F");
    }

    /// <summary>
    /// Adds Money to the balance and to the gold gained since the last report.
    /// </summary>
    public void UpdateGlodeText(int Money)
    {
        // Both totals get the same amount; _AddPlayerData collects the gains that go into the next
        // report.
        GameManager._DataMgr._PlayerData.PlayerGolde += (ulong)Money;
        GameManager._DataMgr._AddPlayerData.PlayerGolde += (ulong)Money;
        // Held at int.MaxValue, so a balance beyond the int range shows MoneyExchange's cap.
        ulong Golde = GameManager._DataMgr._PlayerData.PlayerGolde;
        // For example, a balance of 3,000,000,000 is passed to MoneyExchange as 2,147,483,647.
        GoldText.text = "$" + GameManager.Instance.MoneyExchange(Golde > int.MaxValue ? int.MaxValue : (int)Golde);
        CheckBottomBtnStaTe();
    }

    public void GetPlayerExp()
    {
        PlayerExp = GameManager._DataMgr._PlayerData.PlayerExp;
        ExpImage.fillAmount = PlayerExp / GameManager._DataMgr.GetPlayerExpData().Game_level;
    }

    public void SetPlayerExp()
    {
        // Only this copies the in-memory exp into PlayerData.
        GameManager._DataMgr._PlayerData.PlayerExp = PlayerExp;
    }

    /// <summary>
    /// The new level fills again.
    /// </summary>
    public void ResetLevelUpBtn()
    {
        // PlayerExp is left as is. Unless GetPlayerExp reloads it, an exp still at or past
        // Game_level makes the button ready again on the next frame.
        IsLevelUpReady = false;
    }

    public void UpdateTimeLevel()
    {
        TimeLevelText.text = GameManager._DataMgr._PlayerData.PlayerLevel.ToString();
    }

    public void UpdateHouseName(int HouseIndex)
    {
        // HouseDesc IDs 1 to 3 are houses 0 to 2.
        HouseNameText.text = GameManager._DataMgr.GetHouseName(HouseIndex + 1);
    }

    /// <summary>
    /// The house upgrade is open while the house level is below the highest one the player's level
    /// allows.
    /// </summary>
    public void UnLockLeftBtn()
    {
        PlayerData _PlayerData = GameManager._DataMgr._PlayerData;
        // For example, with house level 12 and a player-level limit of 15 the upgrade is open; at
        // 15 it locks until the player level raises the limit.
        GameManager._HouseMgr.CanLevelUp = _PlayerData.HouseLevel < GameManager._DataMgr.GetPlayerUnLockData(_PlayerData.PlayerLevel);
        HouseLockGo.SetActive(!GameManager._HouseMgr.CanLevelUp);
        CheckBottomBtnStaTe();
    }

    public void CheckBottomBtnStaTe()
    {
        PlayerData _PlayerData = GameManager._DataMgr._PlayerData;

        // No space is added, so level 12 reads LEVEL12.
        HouseLevelText.text = string.Format("LEVEL{0}", _PlayerData.HouseLevel);
        HouseCostText.text = GameManager.Instance.MoneyExchange(GetHouseLevelUpCost());
        HouseLevelUpBtn.interactable = CanHouseLevelUp();

        // The gain label shows the reward per car at the current CarRewardLevel.
        int Money = GameManager._DataMgr.GetLevelData(_PlayerData.CarRewardLevel).CarRewar_Property;
        GainLevelText.text = "+" + GameManager.Instance.MoneyExchange(Money);
        GainCostText.text = GameManager.Instance.MoneyExchange(GetGainLevelUpCost());
        GainLevelUpBtn.interactable = CanGainLevelUp();
    }

    private int GetHouseLevelUpCost()
    {
        // The cost comes from the current house level's row, read before the level rises.
        return GameManager._DataMgr.GetLevelData(GameManager._DataMgr._PlayerData.HouseLevel).TotalLevel_Gold;
    }

    private bool CanHouseLevelUp()
    {
        PlayerData _PlayerData = GameManager._DataMgr._PlayerData;
        // All three must hold. With 3 houses the cap is 3 * 10, so house level 30 stops the
        // upgrade.
        return GameManager._HouseMgr.CanLevelUp && _PlayerData.PlayerGolde >= (ulong)GetHouseLevelUpCost()
            && _PlayerData.HouseLevel < GameManager._HouseMgr.HouseCount * 10;
    }

    private int GetGainLevelUpCost()
    {
        PlayerData _PlayerData = GameManager._DataMgr._PlayerData;
        // Adds the two costs from their own rows; for example, 100 CarRandom_Gold plus 50
        // CarReward_Gold costs 150. Both levels rise together in OnGainLevelUpClick.
        return GameManager._DataMgr.GetLevelData(_PlayerData.CarRandomLevel).CarRandom_Gold
            + GameManager._DataMgr.GetLevelData(_PlayerData.CarRewardLevel).CarReward_Gold;
    }

    private bool CanGainLevelUp()
    {
        PlayerData _PlayerData = GameManager._DataMgr._PlayerData;
        // LevelDic also needs a row for the next reward level, so the button stays locked at the
        // table's last row.
        return _PlayerData.PlayerGolde >= (ulong)GetGainLevelUpCost() && DataMgr.LevelDic.ContainsKey(_PlayerData.CarRewardLevel + 1);
    }

    public void OnHouseLevelUpClick()
    {
        // The method is public, so it checks again rather than relying on the button's
        // interactable flag.
        if (!CanHouseLevelUp())
        {
            return;
        }
        MusicController.Instance.PlayMusicEff("btn");
        PlayerData _PlayerData = GameManager._DataMgr._PlayerData;
        PlayerData _AddPlayerData = GameManager._DataMgr._AddPlayerData;
        // The cost is taken before HouseLevel rises; the other order would charge the next level's
        // price.
        _PlayerData.PlayerGolde -= (ulong)GetHouseLevelUpCost();
        _PlayerData.HouseLevel += 1;
        _PlayerData.CoinSpend += 1;
        _AddPlayerData.HouseLevel += 1;
        _AddPlayerData.CoinSpend += 1;
        GameManager._HouseMgr.OnHouseLevelUp(_PlayerData.HouseLevel);
        // Works out the lock again for the new level and refreshes the bottom buttons before the
        // gold label updates.
        UnLockLeftBtn();
        UpdateGlodeText(0);
    }

    public void OnGainLevelUpClick()
    {
        if (!CanGainLevelUp())
        {
            return;
        }
        MusicController.Instance.PlayMusicEff("btn");
        PlayerData _PlayerData = GameManager._DataMgr._PlayerData;
        PlayerData _AddPlayerData = GameManager._DataMgr._AddPlayerData;
        // As with the house, the cost is read at the old levels before they rise.
        _PlayerData.PlayerGolde -= (ulong)GetGainLevelUpCost();
        _PlayerData.CarRandomLevel += 1;
        _PlayerData.CarRewardLevel += 1;
        _PlayerData.CoinSpend += 1;
        _AddPlayerData.CarRandomLevel += 1;
        _AddPlayerData.CarRewardLevel += 1;
        _AddPlayerData.CoinSpend += 1;
        // Running on HouseMgr, the coroutine is not stopped if this panel's object is deactivated.
        GameManager._HouseMgr.StartCoroutine(GameManager._HouseMgr.PlayGainLevelUp_Paricle(true));
        UpdateGlodeText(0);
    }

    /// <summary>
    /// The next star comes after SuperStarCarTime while a paid star's car is on show, else after
    /// SuperStarTime.
    /// </summary>
    public void InvokSuperStar(bool IsStarCarShow)
    {
        // Cancelling first leaves at most one pending call, so a second call restarts the
        // countdown.
        CancelInvoke("ShowSuperStarBtn");
        Invoke("ShowSuperStarBtn", IsStarCarShow ? SuperStarCarTime : SuperStarTime);
    }

    private void ShowSuperStarBtn()
    {
        List<int> IDList = GameManager._DataMgr.GetSuperStarID();
        // With no star IDs available it tries again after SuperStarTime.
        if (IDList.Count == 0)
        {
            InvokSuperStar(false);
            return;
        }
        // Random.Range with int arguments excludes its maximum, so the index runs from 0 to Count
        // - 1.
        _SuprerStar = GameManager._DataMgr.GetSuperData(IDList[Random.Range(0, IDList.Count)]);
        SuperStarSp = Resources.Load<Sprite>(string.Format("SuperStar/{0}", _SuprerStar.desc_img));
        SuperStarCar.SetActive(false);
        SuperStarBtn.gameObject.SetActive(true);
    }

    public void CancleShowSuperStarBtn()
    {
        CancelInvoke("ShowSuperStarBtn");
        SuperStarBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Any value but "F" opens the dialog in its collect-or-double state.
    /// </summary>
    public void ReOpenSuperStatPanel()
    {
        GameManager._UiPanelManager.ShowUI(UiId.Super_star_Dialog, "T");
    }

    public void ShowSuperStarCar()
    {
        SuperStarCar.SetActive(true);
        // overrideSprite changes what is drawn without replacing the Image's own sprite.
        SuperStarCar.GetComponent<Image>().overrideSprite = SuperStarSp;
    }
}
