// Stand-in for the engine's Time: set by the frame loop.
namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}
