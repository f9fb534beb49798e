// Stand-in for Easy Save 2 (ES2): values saved under a key, kept for real in one file under the
// user's data folder (Application.persistentDataPath; the GAMES_DATA setting points it elsewhere).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static string File => Path.Combine(Application.persistentDataPath, "es2.json");

    static Dictionary<string, JsonElement> Read() =>
        System.IO.File.Exists(File)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
            : new Dictionary<string, JsonElement>();

    public static void Save<T>(T data, string key)
    {
        var all = Read();
        all[key] = JsonSerializer.SerializeToElement(data);
        Directory.CreateDirectory(Path.GetDirectoryName(File));
        System.IO.File.WriteAllText(File, JsonSerializer.Serialize(all));
    }

    public static bool Exists(string key) => Read().ContainsKey(key);
    public static T Load<T>(string key) => Read()[key].Deserialize<T>();
    public static List<T> LoadList<T>(string key) => Load<List<T>>(key);
}
