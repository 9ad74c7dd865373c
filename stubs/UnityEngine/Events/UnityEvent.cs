// Stand-in for the engine's UnityEvent: listeners added at run time, called by Invoke.
using System;

namespace UnityEngine.Events;

public class UnityEvent
{
    private Action _listeners;

    public void AddListener(Action call)
    {
        _listeners += call;
    }

    public void Invoke()
    {
        _listeners?.Invoke();
    }
}
