// Stand-in for the engine's UI Text: a string and a colour; nothing is drawn.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
    public Color color = Color.white;
}
