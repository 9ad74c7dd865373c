// Stand-in for the engine's UI ColorBlock: the colours of a button's states.
namespace UnityEngine.UI;

public struct ColorBlock
{
    public Color normalColor;
    public Color highlightedColor;
    public Color pressedColor;
    public Color disabledColor;
    public float colorMultiplier;
    public float fadeDuration;
}
