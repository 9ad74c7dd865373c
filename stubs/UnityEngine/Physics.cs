// Stand-in for the engine's Physics: the gravity and a ray test against the boxes of the active colliders.
namespace UnityEngine;

public static class Physics
{
    public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = default;
        float nearest = float.MaxValue;
        foreach (var box in Object.FindObjectsOfType<BoxCollider>())
        {
            var inverse = Quaternion.Inverse(box.transform.rotation);
            var origin = inverse * (ray.origin - box.transform.position) - box.center;
            var direction = inverse * ray.direction;
            float near = 0f;
            float far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float half = box.size[axis] / 2f;
                float first = (-half - origin[axis]) / direction[axis];
                float second = (half - origin[axis]) / direction[axis];
                near = System.MathF.Max(near, float.IsNaN(first) ? 0f : System.MathF.Min(first, second));
                far = System.MathF.Min(far, float.IsNaN(first) ? far : System.MathF.Max(first, second));
            }
            // A ray that starts inside a box hits it here at distance 0; Unity's Raycast does not
            // report colliders that contain the ray's origin.
            if (near <= far && near < nearest)
            {
                nearest = near;
                hitInfo.collider = box;
            }
        }
        return hitInfo.collider != null;
    }
}
