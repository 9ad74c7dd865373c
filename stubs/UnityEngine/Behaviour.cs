// Stand-in for the engine's Behaviour: the base of components that take part in the frame.
namespace UnityEngine;

public class Behaviour : Component
{
}
