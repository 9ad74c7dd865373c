// Stand-in for the engine's JsonUtility: public fields to and from JSON, handed on to System.Text.Json.
using System.Text.Json;

namespace UnityEngine;

public static class JsonUtility
{
    public static string ToJson(object obj, bool prettyPrint)
    {
        return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });
    }

    public static T FromJson<T>(string json)
    {
        return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }
}
