// Stand-in for the engine's UI Button: pressing it is Invoke on onClick.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Button : Behaviour
{
    public ColorBlock colors;
    public Image image;
    public bool interactable = true;
    public UnityEvent onClick = new UnityEvent();
}
