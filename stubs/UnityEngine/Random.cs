// Stand-in for the engine's Random.
namespace UnityEngine;

public static class Random
{
    private static readonly System.Random _random = new System.Random();

    public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
}
