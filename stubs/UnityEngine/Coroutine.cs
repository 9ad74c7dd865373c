// Stand-in for the engine's Coroutine: an enumerator stepped once a frame, or after a WaitForSeconds.
using System;
using System.Collections;

namespace UnityEngine;

/// <summary>
/// Any yield other than WaitForSeconds resumes on the next frame here, unlike Unity, which waits
/// out a yielded Coroutine.
/// </summary>
public class Coroutine
{
    internal readonly IEnumerator routine;
    private float _resumeAt;

    internal Coroutine(IEnumerator routine)
    {
        this.routine = routine;
    }

    internal bool Step()
    {
        if (Time.time < _resumeAt)
        {
            return true;
        }
        try
        {
            if (!routine.MoveNext())
            {
                return false;
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
            return false;
        }
        if (routine.Current is WaitForSeconds wait)
        {
            _resumeAt = Time.time + wait.seconds;
        }
        return true;
    }
}
