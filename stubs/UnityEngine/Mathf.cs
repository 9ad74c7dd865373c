// Stand-in for the engine's Mathf.
namespace UnityEngine;

public static class Mathf
{
    public const float Deg2Rad = System.MathF.PI / 180f;
    public const float Rad2Deg = 180f / System.MathF.PI;

    /// <summary>
    /// Math.Clamp throws when min is above max; Unity's Mathf.Clamp does not.
    /// </summary>
    public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);

    public static float Abs(float value) => System.MathF.Abs(value);

    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
}
