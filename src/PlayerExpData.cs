/// <summary>
/// Field-only record of an ID, game level, function and gold value.
/// </summary>
public class PlayerExpData
{
    public int ID;
    public int Game_level;
    public int Game_funtion;
    public int level_gold;
}
