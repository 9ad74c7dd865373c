// Stand-in for the engine's UI Slider: a change of value, from code too, raises onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Slider : Behaviour
{
    private float _value;
    public UnityEvent<float> onValueChanged = new UnityEvent<float>();

    public float value
    {
        get => _value;
        set
        {
            if (_value != value)
            {
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
