/// <summary>
/// Stored in the profile as an int and used as the index of the difficulty button, so the values
/// must stay 0 to 2 in this order.
/// </summary>
public enum DIFFICULTY_LEVEL : int
{
    easy = 0,
    medium = 1,
    hard = 2
}
