// Stand-in for the engine's HideInInspector: marks a public field that the editor does not show.
namespace UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field)]
public class HideInInspector : System.Attribute
{
}
