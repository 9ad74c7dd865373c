// Stand-in for the engine's UI Toggle: a change of isOn, from code too, raises onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Toggle : Behaviour
{
    private bool _isOn;
    public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

    public bool isOn
    {
        get => _isOn;
        set
        {
            if (_isOn != value)
            {
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
