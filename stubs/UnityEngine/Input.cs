// Stand-in for the engine's Input: the example sets what the player does for one frame, and the frame loop clears it.
namespace UnityEngine;

public static class Input
{
    public static Vector3 mousePosition;
    public static Vector3 acceleration;
    public static bool mouseButtonDown;
    public static bool mouseButtonUp;
    public static KeyCode? keyDown;

    public static bool GetKeyDown(KeyCode key) => keyDown == key;

    public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;

    public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;

    internal static void EndFrame()
    {
        mouseButtonDown = false;
        mouseButtonUp = false;
        keyDown = null;
    }
}
