/// <summary>
/// The SpawnCar.HouseIndex of each house: house number times 10.
/// </summary>
public enum HouseType
{
    Father_01 = 0,
    Father_02 = 10,
    Father_03 = 20
}
