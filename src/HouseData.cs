/// <summary>
/// Field-only data holders: per-house level, car and pop values, a house name with three item
/// numbers, and SuprerStar entries with a ratio.
/// </summary>
public class HouseData
{
    public int ID;
    public int Level;
    public float CarTime;
    public float CarSpeedTime;
    public float CarRandom;
    public float CarReward;
    public float PopRandom;
    public float PopReward;
}

public class HouseDescData
{
    public int ID;
    public string Name;
    public int Item1;
    public int Item2;
    public int Item3;
}

public class SuprerStar
{
    public int ID;
    public int desc_img;
    public string Desc;
    public int Lock_house;
    public float Ratio;
}
