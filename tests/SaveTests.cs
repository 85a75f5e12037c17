/*
 * Writes a saved game's values in three ways: the quit message, losing focus, and the autosave
 * timer. Gaining focus, or 178 s of play, must not save; the autosave lands by 181 s. Experience
 * is stored as the fill amount times the level's Game_level and compared to three decimals.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Theory]
    [InlineData("OnApplicationQuit")]
    [InlineData("OnApplicationFocus")]
    [InlineData("AuotSavePlayer")]
    public void SavingWritesThePlayersValues(string how)
    {
        StartSaved(playerLevel: 3, houseLevel: 5, gold: 777, carRewardLevel: 4);
        // Clearing and flushing first removes the StartSaved values. Without this, the key and
        // file checks below would also pass when no save had run.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        if (how == "OnApplicationQuit")
        {
            PlayerLoop.Send(how);
        }
        else if (how == "OnApplicationFocus")
        {
            PlayerLoop.Send(how, true);
            Assert.False(PlayerPrefs.HasKey("PlayerLevel"));
            PlayerLoop.Send(how, false);
        }
        else
        {
            PlayerLoop.Run(178);
            Assert.False(PlayerPrefs.HasKey("PlayerLevel"));
            RunUntil(() => PlayerPrefs.HasKey("PlayerLevel"), 3);
        }
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal(5, PlayerPrefs.GetInt("HouseLevel"));
        Assert.Equal(4, PlayerPrefs.GetInt("CarRewardLevel"));
        Assert.Equal(Player.PlayerGolde.ToString(), PlayerPrefs.GetString("PlayerGolde"));
        Assert.Equal(UI_MainView.Instance.ExpImage.fillAmount * GameManager._DataMgr.GetPlayerExpData().Game_level, PlayerPrefs.GetFloat("PlayerExp"), 3);
        Assert.Equal(Player.LastLoginTime, PlayerPrefs.GetString("LastLoginTime"));
        // Flushed to the file at once.
        Assert.Contains("HouseLevel\ti\t5", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
        NoExceptions();
    }
}
