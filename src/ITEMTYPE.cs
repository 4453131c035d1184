/// <summary>
/// Item codes start at 107, so SPEED_ITEM is 108 and PULSE_ITEM is 109.
/// </summary>
public enum ITEMTYPE : int
{
    MINE_ITEM = 107,
    SPEED_ITEM,
    PULSE_ITEM
}
