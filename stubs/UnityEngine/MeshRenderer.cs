// Stand-in for the engine's MeshRenderer: the first read of material gives this renderer its own copy.
namespace UnityEngine;

public class MeshRenderer : Component
{
    public Material sharedMaterial;
    private int _materialOwner;

    public Material material
    {
        get
        {
            if (_materialOwner != GetInstanceID())
            {
                material = new Material(sharedMaterial);
            }
            return sharedMaterial;
        }
        set
        {
            sharedMaterial = value;
            _materialOwner = GetInstanceID();
        }
    }
}
