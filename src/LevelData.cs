/// <summary>
/// Field-only record keyed by ID that pairs a gold figure with a property value for each car, pop
/// and offline stat.
/// </summary>
public class LevelData
{
    public int ID;
    public int TotalLevel_Gold;
    public int CarTime_Gold;
    public float Car_SpeedTime;
    public float CarTime_Property;
    public int CarRandom_Gold;
    public float CarRandom_Property;
    public int CarReward_Gold;
    public int CarRewar_Property;
    public int PopRandom_Gold;
    public float PopRando_Property;
    public int PopReward_Gold;
    public int PopReward_Property;
    public int Offline_Gold;
    public float Offline_Gold_Property;
}
