// Stand-in for the engine's Transform: a place in the hierarchy, with world position and rotation composed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    private Transform _parent;
    private List<Transform> _children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Transform parent
    {
        get => _parent;
        set
        {
            var worldPosition = position;
            var worldRotation = rotation;
            Attach(value);
            position = worldPosition;
            rotation = worldRotation;
        }
    }

    internal void Attach(Transform newParent)
    {
        _parent?._children.Remove(this);
        _parent = newParent;
        _parent?._children.Add(this);
    }

    public Vector3 position
    {
        get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
        set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
    }

    public Quaternion rotation
    {
        get => _parent == null ? localRotation : _parent.rotation * localRotation;
        set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
    }

    /// <summary>
    /// Only a direct child's exact name is matched; Unity's Transform.Find also follows paths such
    /// as parent/child.
    /// </summary>
    public Transform Find(string childName)
    {
        return _children.Find(child => child.name == childName);
    }

    public IEnumerator GetEnumerator()
    {
        return _children.GetEnumerator();
    }
}
