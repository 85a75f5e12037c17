/// <summary>
/// One panel a value; each panel on the canvas is named after its value.
/// </summary>
public enum UiId
{
    MainView,
    Gold_car_Dialog,
    house_Level_up_Dialog,
    NetWarning_Dialog,
    Offline_Dialog,
    Player_Level_up_View,
    Super_star_Dialog
}
