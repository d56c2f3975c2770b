// Stand-in for Easy Save 2: each file is plain text, one "tag=value" line a tag, kept in
// Application.persistentDataPath; "file?tag=x" addresses one tag.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class ES2Writer : IDisposable
{
    readonly string path;
    readonly StringWriter lines = new StringWriter();

    ES2Writer(string path)
    {
        this.path = path;
    }

    public static ES2Writer Create(string identifier) => new ES2Writer(Path.Combine(Application.persistentDataPath, identifier));

    public void Write<T>(T param, string tag) => lines.WriteLine(tag + "=" + Convert.ToString(param, CultureInfo.InvariantCulture));

    public void Save() => File.WriteAllText(path, lines.ToString());

    public void Dispose()
    {
    }
}

public static class ES2
{
    public static bool Exists(string identifier) => Find(identifier) != null;

    public static T Load<T>(string identifier)
    {
        var value = Find(identifier) ?? throw new IOException("ES2: nothing saved at " + identifier);
        var type = typeof(T);
        return (T)(type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
    }

    static string Find(string identifier)
    {
        var parts = identifier.Split("?tag=");
        var path = Path.Combine(Application.persistentDataPath, parts[0]);
        if (!File.Exists(path))
        {
            return null;
        }
        return parts.Length == 1 ? "" : File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p[0] == parts[1]).Select(p => p[1]).FirstOrDefault();
    }
}
