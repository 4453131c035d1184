/// <summary>
/// Pickup kinds numbered implicitly, from coin at 0 to plasmaGun at 4.
/// </summary>
public enum ITEM_TYPE
{
    coin,
    life,
    speed,
    pulse,
    plasmaGun
}
