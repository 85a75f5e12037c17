// Stand-in for the ad and analytics SDK's manager: no network is used. Each report is written with
// Debug.Log; an ad is always loaded; a rewarded ad shows nothing and calls back on the next frame,
// as a finished ad would.
using System;
using System.Collections;
using UnityEngine;

public class ADMgr : MonoBehaviour
{
    public static ADMgr Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void SendAddedProperty(string name, int value)
    {
        Debug.Log(string.Format("SendAddedProperty {0} {1}", name, value));
    }

    public void SendAddedProperty(string name, float value)
    {
        Debug.Log(string.Format("SendAddedProperty {0} {1}", name, value));
    }

    public void SendGameEven_User_Guide(string step)
    {
        Debug.Log("SendGameEven_User_Guide " + step);
    }

    public void SendGameEven_Active_Interstitial(string place)
    {
        Debug.Log("SendGameEven_Active_Interstitial " + place);
    }

    public void SendGameEven_Active_Rewardvideo(string place)
    {
        Debug.Log("SendGameEven_Active_Rewardvideo " + place);
    }

    public void SendGameEven_Bonus_Active(int money, bool adReady)
    {
        Debug.Log(string.Format("SendGameEven_Bonus_Active {0} {1}", money, adReady));
    }

    public void SendGameEven_Goldcar_Active(int choice, bool adReady)
    {
        Debug.Log(string.Format("SendGameEven_Goldcar_Active {0} {1}", choice, adReady));
    }

    public void SendGameEven_Level_Collect(int money, bool rewardReady, bool interstitialReady, int times)
    {
        Debug.Log(string.Format("SendGameEven_Level_Collect {0} {1} {2} {3}", money, rewardReady, interstitialReady, times));
    }

    public void SendGameEven_Offline_Collect(int money, bool doubled, int times)
    {
        Debug.Log(string.Format("SendGameEven_Offline_Collect {0} {1} {2}", money, doubled, times));
    }

    public bool IsReawardReadly()
    {
        return true;
    }

    public bool IsInterReadly()
    {
        return true;
    }

    public void ShowRewardAD(Action callback)
    {
        StartCoroutine(FinishRewardAD(callback));
    }

    private IEnumerator FinishRewardAD(Action callback)
    {
        yield return null;
        callback();
    }

    public void ShowInterstitialAD()
    {
        Debug.Log("ShowInterstitialAD");
    }
}
