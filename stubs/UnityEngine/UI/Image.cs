// Stand-in for the engine's UI Image: a colour and a sprite; nothing is drawn.
namespace UnityEngine.UI;

public class Image : Behaviour
{
    public Color color = Color.white;
    public Sprite sprite;
}
