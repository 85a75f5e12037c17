/*
 * Walks a new player through the guide in order. The steps are the guide panels, a house upgrade,
 * an earning upgrade, and the level-up view without its double button. Then come the 3D arrow on
 * House_1 and the first gold car. Each click or tap must hit the named object, and the
 * Program.Wait calls leave room for the panels' timed changes between steps.
 */
using UnityEngine;
using Xunit;

public class GuideTests : GameTest
{
    [Fact]
    public void NewPlayerClicksThroughTheGuideToTheGoldCar()
    {
        StartNew();
        // The house takes no tap before the guide's level-up.
        Assert.True(Program.Tap("House_1"));
        Assert.False(Guid.Instane.IsGuid_Finish_3D_Arrow);
        Assert.True(Program.Click("Guid_01"));
        Program.Wait(0.4f);
        Assert.True(Program.Click("Guid_02_Cell"));
        Assert.Equal(2, Player.HouseLevel);
        Program.Wait(1.4f);
        Assert.True(Program.Click("Guid_03_Cell"));
        Assert.Equal(2, Player.CarRewardLevel);
        Program.Wait(1.4f);
        Assert.True(Program.Click("LevelUp_Btn"));
        Assert.True(GameObject.Find("DoubButton") == null);
        Assert.True(Program.Click("Player_Level_up_View_CollectButton"));
        Assert.Equal(2, Player.PlayerLevel);
        Assert.True(GameObject.Find("ThreeD_Arrow") != null);
        Assert.True(Program.Tap("House_1"));
        Assert.True(GameObject.Find("ThreeD_Arrow") == null);
        // The guide's first gold car must then stay where it is for 2 seconds, so the player can
        // tap it.
        RunUntil(() => SpawnMgr.GoldCarList.Count > 0 && !Guid.Instane.IsFirstGenGoldCar, 30);
        Vector3 stop = SpawnMgr.GoldCarList[0].transform.position;
        Program.Wait(2);
        Assert.Equal(stop, SpawnMgr.GoldCarList[0].transform.position);
        Assert.True(Program.Tap("Gold(Clone)"));
        Assert.True(GameObject.Find("Gold_car_Dialog") != null);
        Assert.True(Guid.Instane.IsGuid_GoldCar_Click);
        NoExceptions();
    }
}
