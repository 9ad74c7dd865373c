// Stand-in for the engine's Quaternion; the arithmetic is handed to System.Numerics.
using N = System.Numerics;

namespace UnityEngine;

public struct Quaternion
{
    private N.Quaternion _value;

    private Quaternion(N.Quaternion value)
    {
        _value = value;
    }

    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

    public static Quaternion Euler(float x, float y, float z)
    {
        return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
    }

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * Mathf.Deg2Rad));
    }

    public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation._value));

    public static float Dot(Quaternion a, Quaternion b) => N.Quaternion.Dot(a._value, b._value);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a._value * b._value);

    public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation._value);
}
