// Stand-in for the engine's Application.
namespace UnityEngine;

public static class Application
{
    public static int targetFrameRate = -1;
}
