// Stand-in for the engine's BoxCollider: the box that the physics step and Physics.Raycast use.
namespace UnityEngine;

public class BoxCollider : Component
{
    public Vector3 center;
    public Vector3 size = Vector3.one;
}
