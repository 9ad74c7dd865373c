// Stand-in for the engine's Screen: a phone held upright.
namespace UnityEngine;

public static class Screen
{
    public static int width => 1080;
    public static int height => 1920;
}
