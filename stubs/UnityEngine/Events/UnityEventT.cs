// Stand-in for the engine's UnityEvent<T>: listeners added at run time, called by Invoke with a value.
using System;

namespace UnityEngine.Events;

public class UnityEvent<T>
{
    private Action<T> _listeners;

    public void AddListener(Action<T> call)
    {
        _listeners += call;
    }

    public void Invoke(T value)
    {
        _listeners?.Invoke(value);
    }
}
