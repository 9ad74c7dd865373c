/// <summary>
/// How CountDices builds the results text. The order follows its switch: the saved default 2 is Sum.
/// </summary>
public enum ResultsType
{
    None,
    Best,
    Sum,
    Worst,
    List,
    DropHighest,
    DropLowest,
    Middle
}
