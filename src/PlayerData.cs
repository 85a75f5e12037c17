/// <summary>
/// Mutable, field-only player state: level, experience, gold, last login text, per-stat upgrade
/// levels, spending, play counters and bonus.
/// </summary>
public class PlayerData
{
    public int PlayerLevel;
    public float PlayerExp;
    public ulong PlayerGolde;/// 金币数
    public string LastLoginTime;
    public int HouseLevel;
    public int CarTimeLevel;
    public int CarSpeedLevel;
    public int CarRandomLevel;
    public int CarRewardLevel;
    public int PopRandomLevel;
    public int PopReawdLevel;
    public int OfflineLevel;
    public int CoinSpend;
    public int PlayDay;
    public int PlayTime;
    public int Bonus;
}
