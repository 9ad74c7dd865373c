// Stand-in for the engine's frame loop: Start where due, Update, one physics step, the coroutines, then the frame's destroys.
using System.Linq;

namespace UnityEngine;

public static class EngineLoop
{
    public static void Frame()
    {
        Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
        Time.time += Time.deltaTime;
        var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (var behaviour in behaviours)
        {
            behaviour.StartOnce();
        }
        Send(behaviours, "Update");
        // FixedUpdate runs once per frame here, after Update and with the frame's deltaTime; Unity
        // runs it on its own fixed step, before Update.
        Send(behaviours, "FixedUpdate");
        foreach (var body in Object.FindObjectsOfType<Rigidbody>())
        {
            body.Step(Time.deltaTime);
        }
        foreach (var behaviour in behaviours)
        {
            behaviour.RunCoroutines();
        }
        Object.DestroyPending();
        Input.EndFrame();
    }

    public static void Pause()
    {
        Send(Object.FindObjectsOfType<MonoBehaviour>(), "OnApplicationPause", true);
        PlayerPrefs.Save();
    }

    public static void Quit()
    {
        Send(Object.FindObjectsOfType<MonoBehaviour>(), "OnApplicationQuit");
        PlayerPrefs.Save();
    }

    public static void Unload()
    {
        foreach (var gameObject in GameObject.all.Where(g => g.transform.parent == null).ToArray())
        {
            Object.DestroyNow(gameObject);
        }
    }

    private static void Send(MonoBehaviour[] behaviours, string message, params object[] arguments)
    {
        foreach (var behaviour in behaviours)
        {
            behaviour.Send(message, arguments);
        }
    }
}
