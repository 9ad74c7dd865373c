// Stand-in for the engine's Animator: no animation is played; the triggers are kept so that they can be shown.
using System.Collections.Generic;

namespace UnityEngine;

public class Animator : Behaviour
{
    public List<string> triggers = new List<string>();

    public void SetTrigger(string name)
    {
        triggers.Add(name);
    }
}
