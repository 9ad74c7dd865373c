// Stand-in for the engine's Shader: the global values that every material reads.
using System.Collections.Generic;

namespace UnityEngine;

public static class Shader
{
    private static readonly Dictionary<string, float> _globalFloats = new Dictionary<string, float>();

    public static void SetGlobalFloat(string name, float value)
    {
        _globalFloats[name] = value;
    }
}
