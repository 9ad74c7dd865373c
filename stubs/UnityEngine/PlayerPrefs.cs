// Stand-in for the engine's PlayerPrefs: kept in a plain text file in the working folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public static class PlayerPrefs
{
    private const string FileName = "playerprefs.json";
    private static readonly Dictionary<string, string> _values = File.Exists(FileName) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName)) : new Dictionary<string, string>();

    /// <summary>
    /// A key stored as a float makes int.Parse throw here; Unity gives the default when the stored
    /// type differs.
    /// </summary>
    public static int GetInt(string key) => HasKey(key) ? int.Parse(_values[key], CultureInfo.InvariantCulture) : 0;

    public static void SetInt(string key, int value) => _values[key] = value.ToString(CultureInfo.InvariantCulture);

    public static float GetFloat(string key) => HasKey(key) ? float.Parse(_values[key], CultureInfo.InvariantCulture) : 0f;

    public static void SetFloat(string key, float value) => _values[key] = value.ToString(CultureInfo.InvariantCulture);

    public static string GetString(string key) => HasKey(key) ? _values[key] : string.Empty;

    public static void SetString(string key, string value) => _values[key] = value;

    public static bool HasKey(string key) => _values.ContainsKey(key);

    public static void DeleteAll() => _values.Clear();

    public static void Save()
    {
        File.WriteAllText(FileName, JsonSerializer.Serialize(_values, new JsonSerializerOptions { WriteIndented = true }));
    }
}
