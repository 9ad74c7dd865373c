using System;

/// <summary>
/// One saved die, as SaveAllData writes it into the SaveJson preference.
/// </summary>
[Serializable]
public class DiceItem
{
    public int diceNumber;
    public int diceColor;
    public int digitColor;
    public float metallic;
    public float emissive;
    public float glossiness;
    public string diceName;
    public DiceType diceType;
}
