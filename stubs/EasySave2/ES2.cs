// Stand-in for Easy Save 2's ES2 class: a small store of tagged values in files. An identifier is
// "path?tag=name" for one value, or "path" ("path?tag=") for a whole file or, ending with '/', a
// folder; relative paths are under Application.persistentDataPath. Each file holds its tags as one
// JSON object (see ES2File), values written as Unity's serializer sees them (see
// ES2ContractResolver). Loading a missing file or tag throws, as ES2 does; callers check with
// Exists first.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class ES2
{
    private static JsonSerializer s_Serializer;

    private static JsonSerializer Serializer
    {
        get
        {
            if (s_Serializer == null)
            {
                Init();
            }
            return s_Serializer;
        }
    }

    /// <summary>
    /// Sets up the serializer the store reads and writes values with; the first use of the store
    /// does it when the game has not.
    /// </summary>
    public static void Init()
    {
        if (s_Serializer != null)
        {
            return;
        }

        JsonSerializerSettings settings = new JsonSerializerSettings();
        settings.ContractResolver = new ES2ContractResolver();
        // A loaded value replaces what its constructor put in a field, as Unity's serializer does;
        // lists are not appended to.
        settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
        settings.ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;
        settings.TypeNameHandling = TypeNameHandling.None;
        settings.DateParseHandling = DateParseHandling.None;
        settings.FloatParseHandling = FloatParseHandling.Double;
        settings.MissingMemberHandling = MissingMemberHandling.Ignore;
        s_Serializer = JsonSerializer.Create(settings);
    }

    #region Save

    public static void Save<T>(T data, string identifier)
    {
        Write(identifier, data);
    }

    public static void Save2DArray<T>(T[,] data, string identifier)
    {
        Write(identifier, data);
    }

    #endregion

    #region Load

    public static T Load<T>(string identifier)
    {
        return Read(identifier).ToObject<T>(Serializer);
    }

    public static List<T> LoadList<T>(string identifier)
    {
        return Read(identifier).ToObject<List<T>>(Serializer);
    }

    public static T[] LoadArray<T>(string identifier)
    {
        return Read(identifier).ToObject<T[]>(Serializer);
    }

    public static T[,] Load2DArray<T>(string identifier)
    {
        return Read(identifier).ToObject<T[,]>(Serializer);
    }

    public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string identifier)
    {
        return Read(identifier).ToObject<Dictionary<TKey, TValue>>(Serializer);
    }

    public static HashSet<T> LoadHashSet<T>(string identifier)
    {
        return Read(identifier).ToObject<HashSet<T>>(Serializer);
    }

    #endregion

    #region Files and tags

    /// <summary>
    /// With a tag: whether the file holds it. Without: whether the file or folder exists.
    /// </summary>
    public static bool Exists(string identifier)
    {
        ES2Identifier id = ES2Identifier.Parse(identifier);
        if (id.Tag == null)
        {
            return File.Exists(id.FullPath) || Directory.Exists(id.FullPath);
        }

        JObject tags = ES2File.Read(id.FullPath);
        return tags != null && tags.ContainsKey(id.Tag);
    }

    /// <summary>
    /// With a tag: removes it from its file. Without: deletes the file, or the folder and all it
    /// holds. Deleting what does not exist does nothing.
    /// </summary>
    public static void Delete(string identifier)
    {
        ES2Identifier id = ES2Identifier.Parse(identifier);
        if (id.Tag == null)
        {
            if (File.Exists(id.FullPath))
            {
                File.Delete(id.FullPath);
            }
            else if (Directory.Exists(id.FullPath))
            {
                Directory.Delete(id.FullPath, true);
            }
            return;
        }

        JObject tags = ES2File.Read(id.FullPath);
        if (tags != null && tags.Remove(id.Tag))
        {
            ES2File.Write(id.FullPath, tags);
        }
    }

    /// <summary>
    /// The names (not paths) of the files in a folder, in ordinal order; none when the folder does
    /// not exist.
    /// </summary>
    public static string[] GetFiles(string identifier)
    {
        ES2Identifier id = ES2Identifier.Parse(identifier);
        if (!Directory.Exists(id.FullPath))
        {
            return new string[0];
        }

        List<string> names = new List<string>();
        foreach (string file in Directory.GetFiles(id.FullPath))
        {
            string name = Path.GetFileName(file);
            if (!name.EndsWith(ES2File.WritingSuffix, StringComparison.Ordinal))
            {
                names.Add(name);
            }
        }
        names.Sort(StringComparer.Ordinal);
        return names.ToArray();
    }

    #endregion

    private static void Write(string identifier, object data)
    {
        ES2Identifier id = ES2Identifier.Parse(identifier).RequireTag();
        JToken value = data == null ? JValue.CreateNull() : JToken.FromObject(data, Serializer);
        JObject tags = ES2File.Read(id.FullPath) ?? new JObject();
        tags[id.Tag] = value;
        ES2File.Write(id.FullPath, tags);
    }

    private static JToken Read(string identifier)
    {
        ES2Identifier id = ES2Identifier.Parse(identifier).RequireTag();
        JObject tags = ES2File.Read(id.FullPath);
        if (tags == null)
        {
            throw new FileNotFoundException("ES2: no file to load '" + id.Tag + "' from: " + id.FullPath, id.FullPath);
        }

        JToken value;
        if (!tags.TryGetValue(id.Tag, out value))
        {
            throw new KeyNotFoundException("ES2: no tag '" + id.Tag + "' in " + id.FullPath);
        }
        return value;
    }
}
