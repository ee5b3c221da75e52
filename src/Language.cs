/*
 * Maps each key before '=' to its text, built once; Get throws for an unknown key, as do duplicate
 * keys on building.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>The game's texts, from Resources/Language.txt (key=value lines).</summary>
public static class Language
{
    static Dictionary<string, string> texts = LoadData.Lines("Language").Select(line => line.Split('=')).ToDictionary(p => p[0], p => p[1]);

    public static string Get(string key)
    {
        return texts[key];
    }
}
