/*
 * Keeps the settings as 'Key=Value' lines in settings.txt under Config.Path, so a person can edit
 * them. Get reads the file each time and converts the text to the type of the default given; Set
 * writes the value and lets SettingsLoader apply the change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public static class Settings
{
    private static string file { get { return Config.Path + "settings.txt"; } }

    public static object Get(string key, object defaultValue)
    {
        var values = Load();
        if (!values.ContainsKey(key)) { return defaultValue; }
        return Convert.ChangeType(values[key], defaultValue.GetType(), CultureInfo.InvariantCulture);
    }

    public static void Set(string key, object value)
    {
        var values = Load();
        values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        var lines = new List<string>();
        foreach (var pair in values) { lines.Add(pair.Key + "=" + pair.Value); }
        File.WriteAllLines(file, lines);
        SettingsLoader.OnChange();
    }

    private static Dictionary<string, string> Load()
    {
        var values = new Dictionary<string, string>();
        if (!File.Exists(file)) { return values; }
        foreach (string line in File.ReadAllLines(file))
        {
            int split = line.IndexOf('=');
            if (split > 0) { values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim(); }
        }
        return values;
    }
}
