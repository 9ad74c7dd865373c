using UnityEngine;

/// <summary>
/// Keeps a colour in PlayerPrefs as four floats. A key never saved gives white.
/// </summary>
public static class PlayerPrefsX
{
    public static void SetColor(string key, Color color)
    {
        PlayerPrefs.SetFloat(key + "_r", color.r);
        PlayerPrefs.SetFloat(key + "_g", color.g);
        PlayerPrefs.SetFloat(key + "_b", color.b);
        PlayerPrefs.SetFloat(key + "_a", color.a);
    }

    public static Color GetColor(string key)
    {
        if (!PlayerPrefs.HasKey(key + "_r"))
        {
            return Color.white;
        }
        return new Color(PlayerPrefs.GetFloat(key + "_r"), PlayerPrefs.GetFloat(key + "_g"), PlayerPrefs.GetFloat(key + "_b"), PlayerPrefs.GetFloat(key + "_a"));
    }
}
