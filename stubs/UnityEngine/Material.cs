// Stand-in for the engine's Material: the named colours and floats that a shader reads; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine;

public class Material : Object
{
    private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
    private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

    public Material()
    {
    }

    public Material(Material source)
    {
        name = source.name;
        _colors = new Dictionary<string, Color>(source._colors);
        _floats = new Dictionary<string, float>(source._floats);
    }

    public void SetColor(string propertyName, Color color)
    {
        _colors[propertyName] = color;
    }

    public Color GetColor(string propertyName)
    {
        return _colors.GetValueOrDefault(propertyName);
    }

    public void SetFloat(string propertyName, float value)
    {
        _floats[propertyName] = value;
    }

    public float GetFloat(string propertyName)
    {
        return _floats.GetValueOrDefault(propertyName);
    }
}
