// Stand-in for the engine's MonoBehaviour: the messages that the frame loop sends, and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    private bool _awoken;
    private bool _started;
    private List<Coroutine> _coroutines = new List<Coroutine>();

    internal override void OnCopied()
    {
        _awoken = false;
        _started = false;
        _coroutines = new List<Coroutine>();
    }

    internal void WakeOnce()
    {
        if (!_awoken)
        {
            _awoken = true;
            Send("Awake");
        }
    }

    internal void StartOnce()
    {
        if (!_started)
        {
            _started = true;
            Send("Start");
        }
    }

    internal void Destroyed()
    {
        if (_awoken)
        {
            Send("OnDestroy");
        }
    }

    internal void Send(string message, params object[] arguments)
    {
        if (destroyed || !gameObject.activeInHierarchy)
        {
            return;
        }
        try
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, arguments);
        }
        catch (TargetInvocationException e)
        {
            Debug.Log(e.InnerException);
        }
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine(routine);
        _coroutines.Add(coroutine);
        if (!coroutine.Step())
        {
            _coroutines.Remove(coroutine);
        }
        return coroutine;
    }

    public void StopCoroutine(IEnumerator routine)
    {
        _coroutines.RemoveAll(c => c.routine == routine);
    }

    /// <summary>
    /// Here this stops coroutines whose iterator type name starts with the method name in angle
    /// brackets; Unity stops only coroutines started by StartCoroutine with that same string.
    /// </summary>
    public void StopCoroutine(string methodName)
    {
        _coroutines.RemoveAll(c => c.routine.GetType().Name.StartsWith("<" + methodName + ">"));
    }

    public void StopAllCoroutines()
    {
        _coroutines.Clear();
    }

    internal void RunCoroutines()
    {
        foreach (var coroutine in _coroutines.ToArray())
        {
            if (_coroutines.Contains(coroutine) && !coroutine.Step())
            {
                _coroutines.Remove(coroutine);
            }
        }
    }
}
