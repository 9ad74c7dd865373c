// Stand-in for the engine's Vector3; the arithmetic is handed to System.Numerics.
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 up => new Vector3(0f, 1f, 0f);

    public float this[int index] => index == 0 ? x : index == 1 ? y : z;

    public float magnitude => ((N.Vector3)this).Length();

    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
    public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
    public static Vector3 operator *(Vector3 v, float f) => (N.Vector3)v * f;
    public static Vector3 operator /(Vector3 v, float f) => (N.Vector3)v / f;

    public static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a, b);

    public static Vector3 Cross(Vector3 a, Vector3 b) => N.Vector3.Cross(a, b);

    public static float Angle(Vector3 from, Vector3 to)
    {
        // A zero-length vector gives NaN here; Unity's Vector3.Angle returns 0 when either vector
        // is near zero.
        float cosine = Dot(from, to) / (from.magnitude * to.magnitude);
        return System.MathF.Acos(Mathf.Clamp(cosine, -1f, 1f)) * Mathf.Rad2Deg;
    }

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}
