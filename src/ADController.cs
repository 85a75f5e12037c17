/*
 * Runs the reward flow for the "super star" dialog. Every path first hides that dialog, then
 * either updates the main view directly or waits for a rewarded ad to finish before updating it.
 * The double-collect path stores the amount in a field so the ad callback can credit twice that
 * amount later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ADController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so other code sees null until this component's Start has run.
    /// </summary>
    public static ADController Instance;


    public void Start()
    {
        Instance = this;
    }
    /// <summary>
    /// The ad is requested only when there is a network connection and a rewarded ad is ready.
    /// Otherwise the dialog is hidden and no reward or panel refresh happens.
    /// </summary>
    public void SuperStart_State_01_Collect()
    {
        GameManager._UiPanelManager.HideUI(UiId.Super_star_Dialog);
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
        {
            ADMgr.Instance.ShowRewardAD(() => {
                SuperStart_State_01_CallBack();
            });
        }
    }
    private void SuperStart_State_01_CallBack()
    {
        UI_MainView.Instance.CancleShowSuperStarBtn();
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("bonus");
        UI_MainView.Instance.ReOpenSuperStatPanel();
    }
    public void SuperStart_State_02_Collect(int Money)
    {
        GameManager._UiPanelManager.HideUI(UiId.Super_star_Dialog);
        UI_MainView.Instance.UpdateGlodeText(Money);
        UI_MainView.Instance.ShowSuperStarCar();
        UI_MainView.Instance.CheckBottomBtnStaTe();
        UI_MainView.Instance.InvokSuperStar(true);
    }
    /// <summary>
    /// Carries the amount from SuperStart_State_02_Double_Collect to its ad callback. It is
    /// overwritten by each call.
    /// </summary>
    private int _Money ;
    public void SuperStart_State_02_Double_Collect(int Money,Text goldText)
    {
        _Money = Money;
        GameManager._UiPanelManager.HideUI(UiId.Super_star_Dialog);

        ADMgr.Instance.ShowRewardAD(() => {
            SuperStart_State_02_DoubleCallBack();
        });
    }

    private void SuperStart_State_02_DoubleCallBack()
    {
        UI_MainView.Instance.CancleShowSuperStarBtn();
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("bonus");
        // Credits twice the stored amount. For example, a Money of 500 passes 1000 to the gold
        // update.
        UI_MainView.Instance.UpdateGlodeText(_Money*2);
        UI_MainView.Instance.ShowSuperStarCar();
        UI_MainView.Instance.CheckBottomBtnStaTe();
        UI_MainView.Instance.InvokSuperStar(true);
    }
}
