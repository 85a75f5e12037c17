/*
 * Runs the gold car reward dialog. Showing it removes the spawned gold car, resets the visuals and
 * flags, and, when a guide instance exists, marks its gold car step as done. Collect waits one
 * frame, sets the gold car duration in SpawnMgr (180 after a successful double, otherwise 60),
 * plays the house particles, then animates the dialog out and hides it. Double either applies
 * directly during the guide's speed cut, runs a rewarded ad with DoubleCallBack as its callback,
 * or opens the network warning. Hiding restores normal car speeds if the guide's speed cut was
 * active.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_Gold_Car_Dialog : UIBase
{
    public Button CollectButton;
    public Button DoubleButton;
    public Text DesText;

    private int CarID;
    private Image BG_Image;
    private Color HideColor;
    private Color ShowColor;
    private Transform BG_Trans;
    /// <summary>
    /// Blocks a second collect while the exit animation runs; OnShow clears it.
    /// </summary>
    private bool IsClick;
    /// <summary>
    /// Set only by DoubleCallBack and read by OnCollectClick to choose 180 over 60.
    /// </summary>
    private bool IsDouble;
    public override void OnInit()
    {
        CollectButton.onClick.AddListener(OnCollectClick);
        DoubleButton.onClick.AddListener(OnDoubleCollectClick);
        Color BGColor = GetComponent<Image>().color;
        ShowColor = BGColor;
        // Same RGB as the background with zero alpha, used as the fade target in HideView.
        HideColor = new Color(BGColor.r, BGColor.g, BGColor.b, 0);
    }
    public override void OnShow(string value = null)
    {
        SpawnMgr.RemoveGoldCar();
        if (BG_Trans == null)
        {
            BG_Trans = transform.GetChild(0);
        }
        if (BG_Image == null)
        {
            BG_Image = GetComponent<Image>();
        }
        // DoubleCallBack changes this text to 180, so each showing starts from 60.
        DesText.text = "60 second";
        // HideView leaves the dialog scaled to zero and faded out, so both are restored.
        BG_Trans.localScale = Vector3.one;
        BG_Image.color = ShowColor;
        IsClick = false;
        // Gold car generation stays off while the dialog is open; HideView turns it back on at the
        // end.
        SpawnMgr.IsGenGoldCar = false;
        IsDouble = false;
        DoubleButton.gameObject.SetActive(true);
        if (Guid.Instane)
        {
            Guid.Instane.IsGuid_GoldCar_Click = true;
            Guid.Instane.StopCoroutine("ShowGoldCar");
            ADMgr.Instance.SendGameEven_User_Guide("press_goldCar");
            Destroy(GameManager.Instance.StopGoldCarGo);
        }
    }

    public override void OnHide()
    {
        // Car speeds are restored only if the guide had cut them.
        if (Guid.Instane && Guid.Instane.IsStartingCutCarSpeed)
        {
            Guid.Instane.IsStartingCutCarSpeed = false;
            SpawnMgr.IsZeroGenCar = false;
            foreach (var Item in SpawnMgr.AllCarDic)
            {
                if (Item.Value)
                {
                    Item.Value.ChangeSpeed(GameManager._DataMgr.GetCurHouseMoveSpeed());
                }
            }
        }
    }
    void OnCollectClick()
    {
        if (IsClick)
            return;
        IsClick = true;
        MusicController.Instance.PlayMusicEff("btn");
        if (IsDouble)
        {
            StartCoroutine(WaitOnADFinish(true));
        }
        else
        {
            // Reports collect (1) with whether a network connection and a rewarded ad are both
            // available.
            if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
            {
                ADMgr.Instance.SendGameEven_Goldcar_Active(1, true);
            }
            else
            {
                ADMgr.Instance.SendGameEven_Goldcar_Active(1, false);
            }
            if (ADMgr.Instance.IsInterReadly())
            {
                StartCoroutine(WaitOnADFinish(false));
            }
            else
            {
                StartCoroutine(WaitOnADFinish(false));
            }
        }
    }

    /// <summary>
    /// The parameter shadows the field; true gives 180 and false gives 60.
    /// </summary>
    IEnumerator WaitOnADFinish(bool IsDouble)
    {
        yield return new WaitForEndOfFrame();
        SpawnMgr.IsGoldCarClick = true;
        if (IsDouble)
        {
            SpawnMgr.GoldCarContinusTimes = 180;
        }
        else
        {
            SpawnMgr.GoldCarContinusTimes = 60;
        }
        GameManager._HouseMgr.PlayHouseWithGoldCar_Particle();
        StartCoroutine(HideView());
    }
    void OnDoubleCollectClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        // Hidden so it cannot be pressed again; OnShow shows it once more.
        DoubleButton.gameObject.SetActive(false);
        // During the guide's speed cut the doubling is granted without an ad.
        if (Guid.Instane && Guid.Instane.IsStartingCutCarSpeed)
        {
            DoubleCallBack();
        }
        else if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
        {
            ADMgr.Instance.ShowRewardAD(DoubleCallBack);
            ADMgr.Instance.SendGameEven_Goldcar_Active(2, true);
        }
        else
        {

            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);
            ADMgr.Instance.SendGameEven_Goldcar_Active(2, false);
        }
    }
 
    void DoubleCallBack()
    {
        IsDouble = true;
        DesText.text = "180 second";
        // No ad was shown in the guide case, so the rewarded video event is not sent.
        if (Guid.Instane && Guid.Instane.IsStartingCutCarSpeed)
        {
            return;
        }
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("goldcar");
    }
    IEnumerator HideView()
    {
        // Grows to 1.3 over 0.25 s, then shrinks to zero while fading out over 0.25 s, and only
        // then allows gold cars and hides.
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.25f);
        yield return new WaitForSeconds(0.26f);

        BG_Trans.DOScale(Vector3.zero, 0.25f);
        BG_Image.DOColor(HideColor, 0.25f);
        yield return new WaitForSeconds(0.26f);
        SpawnMgr.IsGenGoldCar = true;
        GameManager._UiPanelManager.HideUI(id);
    }
}
