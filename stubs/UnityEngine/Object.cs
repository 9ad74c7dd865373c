// Stand-in for the engine's Object: names, copies, deferred destroys, scene look-ups and the engine's null test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    private static int _nextId;
    private static readonly List<GameObject> _pendingDestroys = new List<GameObject>();
    private int _id = ++_nextId;
    internal bool destroyed;
    public virtual string name { get; set; }

    public int GetInstanceID()
    {
        return _id;
    }

    public static bool operator ==(Object a, Object b)
    {
        return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
        return !(a == b);
    }

    public override bool Equals(object other)
    {
        return other is Object o && this == o;
    }

    public override int GetHashCode()
    {
        return _id;
    }

    private static bool IsNull(Object o)
    {
        return ReferenceEquals(o, null) || o.destroyed;
    }

    /// <summary>
    /// Only a GameObject can be copied here; Unity also takes a component, copies its whole
    /// GameObject and returns the matching component of the copy.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
    {
        var copy = Copy(original as GameObject, parent);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.Wake();
        return copy as T;
    }

    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        var copy = Copy(original as GameObject, parent);
        copy.Wake();
        return copy as T;
    }

    private static GameObject Copy(GameObject original, Transform parent)
    {
        var copies = new Dictionary<Object, Object>();
        foreach (var transform in original.GetComponentsInChildren<Transform>(true))
        {
            copies[transform.gameObject] = transform.gameObject.MemberwiseCopy();
            foreach (var component in transform.gameObject.components)
            {
                copies[component] = component.MemberwiseCopy();
            }
        }
        foreach (var copy in copies.Values)
        {
            for (var type = copy.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(copy, Remap(field.GetValue(copy), copies));
                }
            }
            if (copy is GameObject gameObject)
            {
                GameObject.all.Add(gameObject);
            }
        }
        var root = (GameObject)copies[original];
        root.name = original.name + "(Clone)";
        root.transform.Attach(parent);
        return root;
    }

    private Object MemberwiseCopy()
    {
        var copy = (Object)MemberwiseClone();
        copy._id = ++_nextId;
        copy.OnCopied();
        return copy;
    }

    internal virtual void OnCopied()
    {
    }

    private static object Remap(object value, Dictionary<Object, Object> copies)
    {
        if (value is Object original && copies.TryGetValue(original, out var copy))
        {
            return copy;
        }
        if (value is Array array)
        {
            var arrayCopy = (Array)array.Clone();
            for (int i = 0; i < arrayCopy.Length; i++)
            {
                arrayCopy.SetValue(Remap(arrayCopy.GetValue(i), copies), i);
            }
            return arrayCopy;
        }
        if (value is IList list)
        {
            var listCopy = (IList)Activator.CreateInstance(value.GetType());
            foreach (var item in list)
            {
                listCopy.Add(Remap(item, copies));
            }
            return listCopy;
        }
        if (value != null && value.GetType().Namespace == "UnityEngine.Events")
        {
            return Activator.CreateInstance(value.GetType());
        }
        return value;
    }

    /// <summary>
    /// Only GameObjects are queued, and any other Object passed here is ignored; Unity also
    /// destroys components and assets.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj is GameObject gameObject)
        {
            _pendingDestroys.Add(gameObject);
        }
    }

    internal static void DestroyPending()
    {
        foreach (var gameObject in _pendingDestroys.ToArray())
        {
            DestroyNow(gameObject);
        }
        _pendingDestroys.Clear();
    }

    internal static void DestroyNow(GameObject gameObject)
    {
        if (gameObject.destroyed)
        {
            return;
        }
        foreach (Transform child in gameObject.transform.Cast<Transform>().ToArray())
        {
            DestroyNow(child.gameObject);
        }
        foreach (var component in gameObject.components)
        {
            (component as MonoBehaviour)?.Destroyed();
            component.destroyed = true;
        }
        gameObject.destroyed = true;
        gameObject.transform.Attach(null);
        GameObject.all.Remove(gameObject);
    }

    public static T FindObjectOfType<T>() where T : Object
    {
        return FindObjectsOfType<T>().FirstOrDefault();
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }
}
