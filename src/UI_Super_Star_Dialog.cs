/*
 * Shows the super star bonus dialog in one of two states chosen by the value passed to OnShow. "F"
 * opens State_01 and counts a bonus; any other value opens State_02 with single and double collect
 * buttons. OnShow computes the reward once into money. Each button either hands payout and
 * animation to ADController when the needed ad is ready, or shows the network warning and runs the
 * local close animation. IsClick guards the collect and close paths, IsDouClick guards the double
 * button, and OnShow resets both.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_Super_Star_Dialog : UIBase
{
    private Transform BG;
    private Text DesText;
    public Button State_01_CollectBtn;

    public Button State_02_CollectBtn;
    public Button State_02_Double_CollectBtn;
    private Button BG_CloseBtn;

    private Text GoldText;
    private Image Icon;

    private Image BGimg;
    private Color BG_Color;
    private Color TargetColor;

    public Transform State_01;
    public Transform State_02;

    private bool IsFirstCall;
    int money;

    bool IsClick;
    bool IsState_02;
    bool IsDouClick;

    public override void OnInit()
    {
        base.OnInit();
        // The layout is read by child index: BG's children 1, 3 and 5 hold the description, gold
        // text and icon, and the root's own Button closes the dialog from the background.
        BG = transform.GetChild(0);
        DesText = BG.GetChild(1).GetComponent<Text>();
        GoldText = BG.GetChild(3).GetComponent<Text>();
        Icon = BG.GetChild(5).GetComponent<Image>();

        BG_CloseBtn = transform.GetComponent<Button>();

        BG_CloseBtn.onClick.AddListener(OnCloseClick);

        BGimg = transform.GetComponent<Image>();
        BG_Color = BGimg.color;
        TargetColor = new Color(BG_Color.r, BG_Color.g, BG_Color.b, 0);

        State_01_CollectBtn.onClick.AddListener(OnCollectClick);
        State_02_CollectBtn.onClick.AddListener(OnState_02_ColletClick);
        State_02_Double_CollectBtn.onClick.AddListener(OnState_02_Double_ColletClick);
    }

    public override void OnShow(string value = null)
    {
        // value must not be null, since Equals is called on it.
        if (value.Equals("F"))
        {
            IsFirstCall = true;
            State_01.gameObject.SetActive(true);
            State_02.gameObject.SetActive(false);
            //刷新数据
            GameManager._DataMgr._PlayerData.Bonus += 1;
            GameManager._DataMgr._AddPlayerData.Bonus += 1;
        }
        else
        {
            IsFirstCall = false;
            State_01.gameObject.SetActive(false);
            State_02.gameObject.SetActive(true);
            State_02_Double_CollectBtn.gameObject.SetActive(true);
        }

        // Ratio times level_gold for the current HouseLevel times (110 - HouseLevel)/100. With
        // Ratio 2, level_gold 1000 and HouseLevel 30 this gives 2×1000×80/100 = 1600, truncated to
        // int.
        money = (int)(UI_MainView.Instance._SuprerStar.Ratio * GameManager._DataMgr.GetPlayerLevel_Gold(GameManager._DataMgr._PlayerData.HouseLevel).level_gold * (110 - GameManager._DataMgr._PlayerData.HouseLevel) / 100f);

        DesText.text = UI_MainView.Instance._SuprerStar.Desc;
        GoldText.text = string.Format("${0}", GameManager.Instance.MoneyExchange(money));
        Icon.overrideSprite = UI_MainView.Instance.SuperStarSp;
        IsClick = false;
        IsState_02 = false;
        IsDouClick = false;

        // Every close path scales BG to zero and fades the background, so both are restored here.
        BG.localScale = Vector3.one;
        BGimg.color = BG_Color;
    }

    private void OnCollectClick()
    {
        if (IsClick == true)
        {
            return;
        }
        IsClick = true;
        MusicController.Instance.PlayMusicEff("btn");
        // State_01 needs a ready rewarded ad; without one the bonus is reported as not taken and
        // the dialog closes with nothing paid.
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
        {
            UI_MainView.Instance.InvokSuperStar(false);
            //动画
            ADController.Instance.SuperStart_State_01_Collect();
            ADMgr.Instance.SendGameEven_Bonus_Active(money, true);
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);
            ADMgr.Instance.SendGameEven_Bonus_Active(money, false);
            StartCoroutine(HideView_Pur());
        }
    }

    private void OnCloseClick()
    {
        // OnState_02_ColletClick sets IsClick before calling here with IsState_02 true, so the
        // guard is skipped in that case; otherwise the close would return at once.
        if (!IsState_02)
        {
            if (IsClick == true)
            {
                return;
            }
            IsClick = true;
        }
        MusicController.Instance.PlayMusicEff("btn");
        StartCoroutine(CloseClick());
    }

    IEnumerator CloseClick()
    {
        // Closing from State_01 pays nothing. Closing from State_02 still collects money, through
        // ADController when an interstitial is ready, or directly after the animation otherwise.
        if (IsFirstCall)
        {
            BG.DOScale(Vector3.one * 1.3f, 0.25f);
            yield return new WaitForSeconds(0.25f);
            BG.DOScale(Vector3.zero, 0.25f);
            BGimg.DOColor(TargetColor, 0.25f);
            yield return new WaitForSeconds(0.25f);
            UI_MainView.Instance.InvokSuperStar(false);
            GameManager._UiPanelManager.HideUI(id);
        }
        else
        {
            if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsInterReadly())
            {
                //动画
                ADController.Instance.SuperStart_State_02_Collect(money);
            }
            else
            {
                GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);
                BG.DOScale(Vector3.one * 1.3f, 0.25f);
                yield return new WaitForSeconds(0.25f);
                BG.DOScale(Vector3.zero, 0.25f);
                BGimg.DOColor(TargetColor, 0.25f);
                yield return new WaitForSeconds(0.25f);
                // Only this fallback path credits money here and passes true to InvokSuperStar;
                // the other close paths pass false.
                UI_MainView.Instance.UpdateGlodeText(money);
                UI_MainView.Instance.ShowSuperStarCar();
                UI_MainView.Instance.CheckBottomBtnStaTe();
                UI_MainView.Instance.InvokSuperStar(true);

                GameManager._UiPanelManager.HideUI(id);
            }
        }
    }

    private void OnState_02_ColletClick()
    {
        if (IsClick == true)
            return;

        IsClick = true;
        MusicController.Instance.PlayMusicEff("btn");
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsInterReadly())
        {
            //动画
            ADController.Instance.SuperStart_State_02_Collect(money);
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);
            IsState_02 = true;
            OnCloseClick();
        }
    }

    private void OnState_02_Double_ColletClick()
    {
        // Uses its own flag, so the single collect button still works after a failed double
        // attempt.
        if (IsDouClick == true)
            return;
        IsDouClick = true;
        MusicController.Instance.PlayMusicEff("btn");
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
        {
            //动画
            ADController.Instance.SuperStart_State_02_Double_Collect(money, GoldText);
            ADMgr.Instance.SendGameEven_Bonus_Active(money * 2, true);
            UI_MainView.Instance.InvokSuperStar(false);
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);
            ADMgr.Instance.SendGameEven_Bonus_Active(money * 2, false);
            State_02_Double_CollectBtn.gameObject.SetActive(false);
        }
    }

    IEnumerator HideView_Pur()
    {
        // Scales BG up to 1.3 over 0.25s, then to zero while the background fades to transparent
        // over another 0.25s, then hides the panel; CloseClick runs the same sequence.
        BG.DOScale(Vector3.one * 1.3f, 0.25f);
        yield return new WaitForSeconds(0.25f);
        BG.DOScale(Vector3.zero, 0.25f);
        BGimg.DOColor(TargetColor, 0.25f);
        yield return new WaitForSeconds(0.25f);
        UI_MainView.Instance.InvokSuperStar(false);
        GameManager._UiPanelManager.HideUI(id);
    }
}
