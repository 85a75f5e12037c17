/*
 * Exercises camera control on a saved game. Simulated drags move the main camera only within fixed
 * x and z limits while its height stays at 7, and pinches step the field of view between 45 and
 * 65. A second test checks that the main view's house-name text follows whichever house the camera
 * was dragged toward.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraTests : GameTest
{
    [Fact]
    public void DragPansOnlyWithinTheLimitsAndPinchKeepsTheFieldOfView()
    {
        StartSaved();
        Camera camera = GameManager._CarmerMgr.MainCamera;
        Program.Drag(-500, 0);
        PlayerLoop.Run(3);
        Assert.Equal(-2, camera.transform.position.x, 2);
        // The drag overshoots on purpose, so the position must stop at the limits: x at 2 and z at
        // -10.5.
        Program.Drag(3000, 3000);
        PlayerLoop.Run(5);
        Assert.Equal(2, camera.transform.position.x, 2);
        Assert.Equal(-10.5, camera.transform.position.z, 2);
        Assert.Equal(7, camera.transform.position.y, 2);
        Program.Drag(-1000, -1000);
        PlayerLoop.Run(5);
        Assert.Equal(-13.5, camera.transform.position.z, 2);
        Program.Pinch(true);
        // One pinch moves the field of view only part of the way, so just a range is asserted;
        // three pinches reach the floor of 45.
        Assert.InRange(camera.fieldOfView, 46, 59);
        Program.Pinch(true);
        Program.Pinch(true);
        Assert.Equal(45, camera.fieldOfView);
        for (int i = 0; i < 3; i++)
        {
            Program.Pinch(false);
        }
        Assert.Equal(65, camera.fieldOfView);
        NoExceptions();
    }

    [Fact]
    public void HouseNameFollowsTheNearestHouseAfterADrag()
    {
        StartSaved(houseLevel: 11);
        Text name = UI_MainView.Instance.HouseNameText;
        Assert.Equal("Pizza Place", name.text);
        Program.Drag(350, 0);
        PlayerLoop.Run(1);
        Assert.Equal("Burger Bar", name.text);
        Program.Drag(-350, 0);
        PlayerLoop.Run(1);
        Assert.Equal("Pizza Place", name.text);
        NoExceptions();
    }
}
