using System;
using UnityEngine;

/// <summary>
/// JsonUtility reads and writes objects only, so an array goes through a wrapper that holds it.
/// </summary>
public static class JsonHelper
{
    public static T[] FromJson<T>(string json)
    {
        return JsonUtility.FromJson<Wrapper<T>>(json).Items;
    }

    public static string ToJson<T>(T[] array, bool prettyPrint)
    {
        return JsonUtility.ToJson(new Wrapper<T> { Items = array }, prettyPrint);
    }

    [Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }
}
