// Stand-in for the engine's Color: red, green, blue and alpha from 0 to 1.
namespace UnityEngine;

/// <summary>
/// == is exact here, unlike Unity's approximate compare. ToString prints at most two decimals, not
/// three.
/// </summary>
public struct Color
{
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a = 1f)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color white => new Color(1f, 1f, 1f);
    public static Color black => new Color(0f, 0f, 0f);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);

    public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
    public static bool operator !=(Color x, Color y) => !(x == y);

    public override bool Equals(object other) => other is Color color && this == color;

    public override int GetHashCode() => (r, g, b, a).GetHashCode();

    public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
}
