/*
 * Exposes actions that change player data directly and refresh the main view: wiping all saved
 * data and reloading, shifting the player level, adding a fixed gold sum and raising the house
 * level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GMTools : MonoBehaviour
{
    /// <summary>
    /// Clears the in-memory data tables and every PlayerPrefs key, then reloads the "Main" scene so
    /// everything is rebuilt from empty data.
    /// </summary>
    public void ResetPlayerData()
    {

        DataMgr.HouseDic.Clear();
        DataMgr.LevelDic.Clear();
        DataMgr.ExpDic.Clear();
        DataMgr.HouseDescDic.Clear();
        DataMgr.SuperStarDic.Clear();

        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Main");
    }

    public void Add_1_TimeLevel()
    {
        // Experience is reset whenever the level changes. The view then reloads experience, the
        // level display and the bottom buttons, in that order.
        GameManager._DataMgr._PlayerData.PlayerLevel++;
        GameManager._DataMgr._PlayerData.PlayerExp = 0;
        UI_MainView.Instance.GetPlayerExp();
        UI_MainView.Instance.UpdateTimeLevel();
        UI_MainView.Instance.CheckBottomBtnStaTe();
    }

    public void Add_10_TimeLevel()
    {
        GameManager._DataMgr._PlayerData.PlayerLevel += 10;
        GameManager._DataMgr._PlayerData.PlayerExp = 0;
        UI_MainView.Instance.GetPlayerExp();
        UI_MainView.Instance.UpdateTimeLevel();
        UI_MainView.Instance.CheckBottomBtnStaTe();
    }

    public void M_1_TimeLevel()
    {
        // The level never drops below 1. At level 1 nothing happens, and experience is left as it
        // was.
        if (GameManager._DataMgr._PlayerData.PlayerLevel > 1)
        {
            GameManager._DataMgr._PlayerData.PlayerLevel --;
            GameManager._DataMgr._PlayerData.PlayerExp = 0;
            UI_MainView.Instance.GetPlayerExp();
            UI_MainView.Instance.UpdateTimeLevel();
            UI_MainView.Instance.CheckBottomBtnStaTe();
        }
         
    }

    /// <summary>
    /// Experience is zeroed before the branch, so it is reset in every case. Levels above 10 lose
    /// 10 (15 becomes 5). Any level of 10 or less becomes 1 (10 becomes 1, 8 becomes 1).
    /// </summary>
    public void M_10_TimeLevel()
    {
        GameManager._DataMgr._PlayerData.PlayerExp = 0;
        if (GameManager._DataMgr._PlayerData.PlayerLevel > 10)
        {
            GameManager._DataMgr._PlayerData.PlayerLevel -= 10;
            UI_MainView.Instance.GetPlayerExp();
            UI_MainView.Instance.UpdateTimeLevel();
            UI_MainView.Instance.CheckBottomBtnStaTe();
        }
        else
        {
            GameManager._DataMgr._PlayerData.PlayerLevel = 1;
            UI_MainView.Instance.GetPlayerExp();
            UI_MainView.Instance.UpdateTimeLevel();
            UI_MainView.Instance.CheckBottomBtnStaTe();
        }
    }

    public void InfiGole()
    {
        // Passes 15,000,000 to the same gold update a car uses when it pays out.
        UI_MainView.Instance.UpdateGlodeText(15000000);
        UI_MainView.Instance.CheckBottomBtnStaTe();
    }
    public void Add_1_HouseLevel()
    {
        // The house level is capped at 100. The view's house level-up handler runs only after the
        // increment.
        if (GameManager._DataMgr._PlayerData.HouseLevel < 100)
        {
            GameManager._DataMgr._PlayerData.HouseLevel ++;
            UI_MainView.Instance.OnHouseLevelUpClick();
        }
    }

}
