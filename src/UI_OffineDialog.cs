/*
 * Shows the money earned while away and pays it out once, optionally doubled by a rewarded ad.
 * OnShow computes totalMoney from the elapsed time passed as text. OnDoubleCollectClick shows the
 * ad, and its callback DoubleCallBack flags the doubling. OnCollectClick then pays the single or
 * doubled amount and runs the HideView close animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class UI_OffineDialog : UIBase
{
    public Text MoneyText;
    public Button CollectButton;
    public Button DoubleCollectButton;
    private HouseData TempHouseData;
    private LevelData TempLevelData;

    private int totalMoney;
    private Color HideColor;
    private Color ShowColor;
    private Transform BG_Trans;

    bool IsClick;
    bool IsDoubleClick;

    /// <summary>
    /// Caches the panel colour so that HideView can fade to a fully transparent copy and OnShow can
    /// restore it.
    /// </summary>
    public override void OnInit()
    {
        CollectButton.onClick.AddListener(OnCollectClick);
        DoubleCollectButton.onClick.AddListener(OnDoubleCollectClick);
        Color color = GetComponent<Image>().color;
        ShowColor = color;
        HideColor = new Color(color.r, color.g, color.b, 0);
    }

    public override void OnShow(string value = null)
    {
        IsClick = false;
        IsDoubleClick = false;
        totalMoney = 0;

        if (BG_Trans == null)
        {
            BG_Trans = transform.GetChild(0);
        }
        // HideView leaves the panel scaled to zero and faded out, so both are restored on every
        // showing.
        BG_Trans.localScale = Vector3.one;
        GetComponent<Image>().color = ShowColor;

        // value must be a float string; float.Parse throws on null or non-numeric text.
        float time = float.Parse(value);

        PlayerData playerData = GameManager._DataMgr._PlayerData;

        // HouseLevel is split into blocks of ten, and an exact multiple of ten belongs to the
        // previous block. HouseLevel 20 gives houseLevel 1 and 25 gives 2. HouseLevel 0 gives -1,
        // so the loop runs no times and totalMoney stays 0.
        int houseLevel = playerData.HouseLevel / 10;

        int key = playerData.HouseLevel % 10;

        if (key == 0)
        {
            houseLevel--;
        }

        // Each completed block earns at the data for its top level (10, 20, ...), and the last
        // block earns at the current level; for HouseLevel 25 the loop reads levels 10, 20 and 25.
        for (int i = 0; i <= houseLevel; i++)
        {
            if (i == houseLevel)
            {
                TempHouseData = GameManager._DataMgr.GetHouseData(playerData.HouseLevel);

                TempLevelData = GameManager._DataMgr.GetLevelData(playerData.HouseLevel);
            }
            else
            {
                TempHouseData = GameManager._DataMgr.GetHouseData((i + 1) * 10);
                TempLevelData = GameManager._DataMgr.GetLevelData((i + 1) * 10);
            }

            // Time divided by the combined car time, times (car reward × car random + pop reward ×
            // pop random × car random), times one plus the offline gold bonus; each block is
            // truncated to int before it is added.
            totalMoney += (int)((time / (TempHouseData.CarTime + TempLevelData.CarTime_Property)) * ((TempHouseData.CarReward + TempLevelData.CarRewar_Property) * (TempHouseData.CarRandom + TempLevelData.CarRandom_Property) + (TempHouseData.PopReward + TempLevelData.PopReward_Property) * (TempHouseData.PopRandom + TempLevelData.PopRando_Property) * (TempHouseData.CarRandom + TempLevelData.CarRandom_Property)) * (1 + GameManager._DataMgr.GetLevelData(GameManager._DataMgr._PlayerData.OfflineLevel).Offline_Gold_Property));
        }

        MoneyText.text = string.Format("${0}", GameManager.Instance.MoneyExchange(totalMoney));
        DoubleCollectButton.gameObject.SetActive(true);
    }

    public void OnCollectClick()
    {
        if (IsClick == true)
        {
            return;
        }
        IsClick = true;

        MusicController.Instance.PlayMusicEff("btn");
        // Only DoubleCallBack sets IsDoubleClick, after the rewarded ad, so the doubled amount is
        // paid only when the ad finished before this click.
        if (IsDoubleClick == true)
        {
            UI_MainView.Instance.UpdateGlodeText(totalMoney * 2);
            ADMgr.Instance.SendGameEven_Offline_Collect(totalMoney * 2, IsDoubleClick, 2);
        }
        else
        {
            UI_MainView.Instance.UpdateGlodeText(totalMoney);
            ADMgr.Instance.SendGameEven_Offline_Collect(totalMoney, IsDoubleClick, 1);
        }
        GameManager.Instance.IsFirstPauseTime = true;
        StartCoroutine(HideView());
    }

    public void OnDoubleCollectClick()
    {
        // Hidden even when the ad cannot run, so doubling is offered once per showing until OnShow
        // enables the button again.
        DoubleCollectButton.gameObject.SetActive(false);
        MusicController.Instance.PlayMusicEff("btn");
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
        {
            ADMgr.Instance.ShowRewardAD(DoubleCallBack);
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);
        }
    }

    private void DoubleCallBack()
    {
        MoneyText.text = string.Format("${0}", GameManager.Instance.MoneyExchange(totalMoney * 2));
        IsDoubleClick = true;
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("offline_collect");
    }

    IEnumerator HideView()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.25f);
        yield return new WaitForSeconds(0.25f);
        BG_Trans.DOScale(Vector3.zero, 0.25f);
        GetComponent<Image>().DOColor(HideColor, 0.25f);
        yield return new WaitForSeconds(0.25f);
        GameManager._UiPanelManager.HideUI(id);
    }

    public override void OnHide()
    {
        StopAllCoroutines();
    }
}
