// Stand-in for the engine's GameObject: a named node of components that can be switched on and off.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    private bool _activeSelf = true;

    public GameObject(string name, params Type[] componentTypes)
    {
        this.name = name;
        all.Add(this);
        AddComponent(componentTypes.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
        foreach (var type in componentTypes.Where(t => t != typeof(RectTransform)))
        {
            AddComponent(type);
        }
    }

    public Transform transform { get; private set; }

    public bool activeSelf => _activeSelf;

    public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Only Awake is sent on activation here; Unity also sends OnEnable and OnDisable as objects
    /// switch on and off.
    /// </summary>
    public void SetActive(bool value)
    {
        _activeSelf = value;
        Wake();
    }

    internal void Wake()
    {
        if (activeInHierarchy)
        {
            foreach (var behaviour in GetComponentsInChildren<MonoBehaviour>())
            {
                behaviour.WakeOnce();
            }
        }
    }

    public Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        if (component is Transform newTransform)
        {
            transform = newTransform;
        }
        if (activeInHierarchy)
        {
            (component as MonoBehaviour)?.WakeOnce();
        }
        return component;
    }

    public T AddComponent<T>() where T : Component
    {
        return (T)AddComponent(typeof(T));
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public T GetComponentInChildren<T>()
    {
        return GetComponentsInChildren<T>().FirstOrDefault();
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var found = new List<T>(components.OfType<T>());
        foreach (Transform child in transform)
        {
            if (includeInactive || child.gameObject.activeSelf)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
        }
        return found.ToArray();
    }
}
