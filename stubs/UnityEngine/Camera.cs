// Stand-in for the engine's Camera: an orthographic camera looking straight down, screen up being world +z.
namespace UnityEngine;

/// <summary>
/// Camera.main returns any camera in this stub, not only one tagged MainCamera as in Unity.
/// </summary>
public class Camera : Behaviour
{
    public float orthographicSize = 5f;

    public static Camera main => FindObjectOfType<Camera>();

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        float pixelsPerUnit = Screen.height / (2f * orthographicSize);
        var offset = position - transform.position;
        return new Vector3(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.z * pixelsPerUnit, -offset.y);
    }

    public Ray ScreenPointToRay(Vector3 position)
    {
        float unitsPerPixel = 2f * orthographicSize / Screen.height;
        var offset = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, 0f, (position.y - Screen.height / 2f) * unitsPerPixel);
        return new Ray(transform.position + offset, new Vector3(0f, -1f, 0f));
    }
}
