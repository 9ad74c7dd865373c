// Stand-in for the engine's Sprite: a named placeholder for an image.
namespace UnityEngine;

public class Sprite : Object
{
}
