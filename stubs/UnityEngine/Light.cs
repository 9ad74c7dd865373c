// Stand-in for the engine's Light: a colour and an intensity; nothing is rendered.
namespace UnityEngine;

public class Light : Behaviour
{
    public Color color = Color.white;
    public float intensity = 1f;
}
