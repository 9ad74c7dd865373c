/// <summary>
/// The kinds of die, in the order of the board's prefab list: index 3 is the square-faced D6.
/// </summary>
public enum DiceType
{
    Text,
    D2,
    D3,
    D6
}
