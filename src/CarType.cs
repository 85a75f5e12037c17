/// <summary>
/// Two kinds of car: the ordinary one and the gold one.
/// </summary>
public enum CarType
{
    Normal,
    Gold
}
