// Stand-in for the engine's UI Dropdown: the chosen index, its image and its caption.
namespace UnityEngine.UI;

public class Dropdown : Behaviour
{
    public int value;
    public Image image;
    public Text captionText;
}
