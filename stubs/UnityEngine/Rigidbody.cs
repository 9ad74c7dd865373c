// Stand-in for the engine's Rigidbody: a plain physics step. Bodies fall, land on the ground plane y = 0,
// lose speed there, tip over when held up off centre and, once still, rest on a face of their box.
// Bodies do not touch each other.
using System.Linq;

namespace UnityEngine;

public class Rigidbody : Component
{
    private const float Bounce = 0.3f;
    private const float SlideKept = 0.95f;
    private const float SpinKept = 0.9f;
    private const float TipRate = 40f;
    private static readonly Quaternion[] QuarterTurns = Enumerable.Range(0, 64).Select(i => Quaternion.Euler(i % 4 * 90f, i / 4 % 4 * 90f, i / 16 * 90f)).ToArray();
    public Vector3 velocity;
    public Vector3 angularVelocity;

    public void AddForce(Vector3 force, ForceMode mode)
    {
        velocity += force;
    }

    public void AddTorque(Vector3 torque, ForceMode mode)
    {
        angularVelocity += torque;
    }

    internal void Step(float deltaTime)
    {
        velocity += Physics.gravity * deltaTime;
        transform.position += velocity * deltaTime;
        float spin = angularVelocity.magnitude;
        if (spin > 0f)
        {
            transform.rotation = Quaternion.AngleAxis(spin * deltaTime * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
        var corners = Corners();
        float lowest = corners.Min(corner => corner.y);
        if (lowest > 0f)
        {
            return;
        }
        // The ground holds the body up under its lowest corners; held off centre, it tips over.
        var lowCorners = corners.Where(corner => corner.y < lowest + 0.01f).ToArray();
        var contact = lowCorners.Aggregate(Vector3.zero, (sum, corner) => sum + corner) / lowCorners.Length;
        angularVelocity += Vector3.Cross(contact - transform.position, Vector3.up) * (TipRate * deltaTime);
        transform.position += Vector3.up * -lowest;
        if (velocity.y < 0f)
        {
            velocity.y *= -Bounce;
        }
        velocity.x *= SlideKept;
        velocity.z *= SlideKept;
        angularVelocity *= SpinKept;
        if (velocity.magnitude < 0.3f && angularVelocity.magnitude < 0.5f)
        {
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
            var rotation = transform.rotation;
            transform.rotation = QuarterTurns.OrderByDescending(q => Mathf.Abs(Quaternion.Dot(q, rotation))).First();
            transform.position += Vector3.up * -Corners().Min(corner => corner.y);
        }
    }

    private Vector3[] Corners()
    {
        var box = GetComponent<BoxCollider>();
        return Enumerable.Range(0, 8).Select(i => transform.position + transform.rotation * (box.center + new Vector3(box.size.x * ((i & 1) - 0.5f), box.size.y * ((i >> 1 & 1) - 0.5f), box.size.z * ((i >> 2 & 1) - 0.5f)))).ToArray();
    }
}
