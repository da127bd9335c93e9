/*
 * CacheFolderPath gives a Cache folder under persistentDataPath and creates it on any access where
 * it is missing. LoadConfigFromResources parses a Resources TextAsset as JSON with Json.NET. If no
 * asset has that name, it logs an error and returns default(T).
 */
using System.IO;

using UnityEngine;
using Newtonsoft.Json;

public static class FileManager
{
    private const string CacheFolderName = "Cache";

    public static string CacheFolderPath
    {
        get
        {
            var path = string.Format("{0}/{1}", Application.persistentDataPath, CacheFolderName);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }
    }

    public static T LoadConfigFromResources<T>(string name)
    {
        var textAsset = Resources.Load(name) as TextAsset;
        if (textAsset == null)
        {
            Debug.LogError("Config not found in Resources: " + name);
            return default(T);
        }
        return JsonConvert.DeserializeObject<T>(textAsset.text);
    }
}
