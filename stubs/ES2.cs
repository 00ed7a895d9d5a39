// Stand-in replacement of Easy Save 2 (ES2): tagged values in one text file per name, under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Paths look like "file.txt?tag=NAME". The file holds one line per tag: "name\ttype\tvalue", arrays
/// as comma-separated elements. Every Save rewrites the file on disk and every Load/Exists reads it
/// back, so the values survive a restart of the program. Values are int, float, bool and their arrays.
/// </summary>
public static class ES2
{
    public static void Save<T>(T value, string path)
    {
        string file, tag;
        Parse(path, out file, out tag);
        if (tag == null)
            throw new ArgumentException("ES2.Save needs a tag: " + path);
        Dictionary<string, string[]> entries = Read(file);
        entries[tag] = new string[] { typeof(T).Name, Format(value) };
        Write(file, entries);
    }

    public static T Load<T>(string path)
    {
        return (T)ParseValue(typeof(T), Find(path, typeof(T)));
    }

    public static T[] LoadArray<T>(string path)
    {
        return (T[])ParseValue(typeof(T[]), Find(path, typeof(T[])));
    }

    /// <summary>With a tag: that tag is in the file. Without one: the file exists.</summary>
    public static bool Exists(string path)
    {
        string file, tag;
        Parse(path, out file, out tag);
        if (tag == null)
            return File.Exists(file);
        return Read(file).ContainsKey(tag);
    }

    private static string Find(string path, Type type)
    {
        string file, tag;
        Parse(path, out file, out tag);
        string[] entry;
        if (tag == null || !Read(file).TryGetValue(tag, out entry))
            throw new KeyNotFoundException("ES2: no tag in " + path);
        if (entry[0] != type.Name)
            throw new InvalidCastException("ES2: tag in " + path + " holds " + entry[0] + ", not " + type.Name);
        return entry[1];
    }

    private static void Parse(string path, out string file, out string tag)
    {
        tag = null;
        string name = path;
        int q = path.IndexOf('?');
        if (q >= 0)
        {
            name = path.Substring(0, q);
            foreach (string part in path.Substring(q + 1).Split('&'))
            {
                if (part.StartsWith("tag=", StringComparison.Ordinal))
                    tag = part.Substring(4);
            }
        }
        file = Path.IsPathRooted(name) ? name : Path.Combine(UnityEngine.Application.persistentDataPath, name);
    }

    // Tag -> { type name, value text }, in file order.
    private static Dictionary<string, string[]> Read(string file)
    {
        var entries = new Dictionary<string, string[]>();
        if (!File.Exists(file))
            return entries;
        foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
        {
            string[] cols = line.Split('\t');
            if (cols.Length == 3)
                entries[cols[0]] = new string[] { cols[1], cols[2] };
        }
        return entries;
    }

    private static void Write(string file, Dictionary<string, string[]> entries)
    {
        string dir = Path.GetDirectoryName(file);
        if (!string.IsNullOrEmpty(dir))
            Directory.CreateDirectory(dir);
        var lines = new List<string>();
        foreach (KeyValuePair<string, string[]> e in entries)
            lines.Add(e.Key + "\t" + e.Value[0] + "\t" + e.Value[1]);
        File.WriteAllLines(file, lines, Encoding.UTF8);
    }

    private static string Format(object value)
    {
        Array array = value as Array;
        if (array == null)
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        var parts = new string[array.Length];
        for (int i = 0; i < array.Length; i++)
            parts[i] = Convert.ToString(array.GetValue(i), CultureInfo.InvariantCulture);
        return string.Join(",", parts);
    }

    private static object ParseValue(Type type, string text)
    {
        if (!type.IsArray)
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        Type element = type.GetElementType();
        string[] parts = text.Length == 0 ? new string[0] : text.Split(',');
        Array array = Array.CreateInstance(element, parts.Length);
        for (int i = 0; i < parts.Length; i++)
            array.SetValue(Convert.ChangeType(parts[i], element, CultureInfo.InvariantCulture), i);
        return array;
    }
}
