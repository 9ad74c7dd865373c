using UnityEngine;

/// <summary>
/// Base class of the scene controllers.
/// </summary>
public class SceneController : MonoBehaviour
{
}
