/*
 * Pays the gold for a player level-up and advances the level, with optional doubling through a
 * rewarded ad. While the level-up guide is unfinished, the double button is hidden and collecting
 * pays the base amount. Otherwise collecting may show an interstitial ad first. The money field
 * must be set by PlayerLevelUp_Collect or PlayerLevelUp_Double before PlayerLevelUp_SetUp credits
 * it and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Player_LevelUp : UIBase
{
    public Text CollectText;
    public Button DoubButton;
    bool IsClick;
    bool IsDouble;
    bool IsInterstitialAD_Ready;
    bool IsRewardAD_Ready;
    int money;

    public override void OnShow(string value = null)
    {
        CollectText.text = string.Format("${0}", GameManager._DataMgr.GetPlayerExpData().level_gold);

        if (Guid.Instane != null && Guid.Instane.IsGuid_Finish_PlayerLevelUp == false)
        {
            DoubButton.gameObject.SetActive(false);
        }
        else
        {
            DoubButton.gameObject.SetActive(true);
        }

        IsClick = false;
        IsDouble = false;
        IsInterstitialAD_Ready = false;
        IsRewardAD_Ready = false;
    }

    public void OnCollectClick()
    {
        if (IsClick == true)
        {
            return;
        }
        IsClick = true;
        MusicController.Instance.PlayMusicEff("btn");
        //判断是否是引导
        if (Guid.Instane != null && Guid.Instane.IsGuid_Finish_PlayerLevelUp == false)
        {
            PlayerLevelUp_Collect();
            PlayerLevelUp_SetUp();
            ADMgr.Instance.SendGameEven_User_Guide("press_collect");
        }
        else
        {
            // After a completed rewarded ad, money already holds twice level_gold, so it is not
            // recomputed here.
            if (IsDouble == true)
            {
                PlayerLevelUp_SetUp();
            }
            else
            {
                // The interstitial is only requested; collection goes on right away, and the flag
                // is reported in the collect event.
                if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsInterReadly())
                {
                    IsInterstitialAD_Ready = true;
                    ADMgr.Instance.SendGameEven_Active_Interstitial("levelup");
                    ADMgr.Instance.ShowInterstitialAD();
                }
                else { IsInterstitialAD_Ready = false; }
                PlayerLevelUp_Collect();
                ADMgr.Instance.SendGameEven_Level_Collect(money, IsRewardAD_Ready, IsInterstitialAD_Ready, 1);
                PlayerLevelUp_SetUp();
            }
        }
    }

    public void OnDoubleClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        // Hidden before the ad result, so a failed attempt leaves only the single collect for this
        // showing.
        DoubButton.gameObject.SetActive(false);
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
        {
            IsRewardAD_Ready = true;
            ADMgr.Instance.ShowRewardAD(PlayerLevelUp_Double);
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);
            IsRewardAD_Ready = false;
        }
    }

    void PlayerLevelUp_Collect()
    {
        money = GameManager._DataMgr.GetPlayerExpData().level_gold;
    }

    /// <summary>
    /// Reward-ad callback. Setting IsDouble makes the next collect click skip both recomputing
    /// money and the interstitial.
    /// </summary>
    void PlayerLevelUp_Double()
    {
        money = GameManager._DataMgr.GetPlayerExpData().level_gold * 2;
        CollectText.text = string.Format("${0}", money);
        IsDouble = true;
        ADMgr.Instance.SendGameEven_Level_Collect(money, IsRewardAD_Ready, IsInterstitialAD_Ready, 2);
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("levelup");
    }

    /// <summary>
    /// Resets experience to 0 and raises the level by one in both _PlayerData and _AddPlayerData
    /// before refreshing the main view, so GetPlayerExp and UpdateTimeLevel see the new level;
    /// money is then added to the shown gold.
    /// </summary>
    void PlayerLevelUp_SetUp()
    {
        GameManager._DataMgr._PlayerData.PlayerExp = 0;
        GameManager._DataMgr._PlayerData.PlayerLevel += 1;
        GameManager._DataMgr._AddPlayerData.PlayerLevel += 1;
        UI_MainView.Instance.GetPlayerExp();
        UI_MainView.Instance.UpdateTimeLevel();
        UI_MainView.Instance.UpdateGlodeText(money);
        UI_MainView.Instance.CheckBottomBtnStaTe();
        UI_MainView.Instance.UnLockLeftBtn();
        //存储数据
        GameManager._DataMgr.SavePlayerData();
        //隐藏移动图标
        UI_MainView.Instance.TimeLevelUpBtn.gameObject.SetActive(false);

        UI_MainView.Instance.ResetLevelUpBtn();

        // Checked after OnCollectClick has already chosen its branch; marking the guide finished
        // lets later level-ups show the double button.
        if (Guid.Instane != null && Guid.Instane.IsGuid_Finish_PlayerLevelUp == false)
        {
            Guid.Instane.IsGuid_Finish_PlayerLevelUp = true;
            Guid.Instane.ThreeD_Arrow.SetActive(true);
            GameManager._HouseMgr.HouseTrans[0].transform.GetComponent<BoxCollider>().enabled = true;
        }

        GameManager._UiPanelManager.HideUI(id);
    }
}
