// Part of the Easy Save 2 stand-in: one save file is a JSON object, tag -> value. A file is
// rewritten whole through a temporary file beside it that is flushed to disk and then renamed over
// it, so a crash mid-write leaves the old file, never half a file. The tags of the file last
// written or read are kept, and used again while the file still holds the very same bytes.
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal static class ES2File
{
    /// <summary>
    /// The suffix of the temporary file a write goes through; such files are not listed.
    /// </summary>
    public const string WritingSuffix = ".es2-writing";

    private static readonly UTF8Encoding s_Encoding = new UTF8Encoding(false);

    private static string s_CachedPath;
    private static byte[] s_CachedBytes;
    private static JObject s_CachedTags;

    /// <summary>
    /// The file's tags, or null when there is no such file.
    /// </summary>
    public static JObject Read(string fullPath)
    {
        if (!File.Exists(fullPath))
        {
            return null;
        }

        byte[] bytes = File.ReadAllBytes(fullPath);
        if (fullPath == s_CachedPath && bytes.AsSpan().SequenceEqual(s_CachedBytes))
        {
            return s_CachedTags;
        }

        Forget();
        try
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(s_Encoding.GetString(bytes))))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                JObject tags = JToken.ReadFrom(reader) as JObject;
                if (tags == null)
                {
                    throw new InvalidDataException("ES2: " + fullPath + " does not hold tagged values");
                }
                Remember(fullPath, bytes, tags);
                return tags;
            }
        }
        catch (JsonException e)
        {
            throw new InvalidDataException("ES2: " + fullPath + " is not a readable save file: " + e.Message, e);
        }
    }

    /// <summary>
    /// Writes the file's tags. The tags given may be the ones Read returned, changed.
    /// </summary>
    public static void Write(string fullPath, JObject tags)
    {
        Forget();
        string directory = Path.GetDirectoryName(fullPath);
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }

        string temporary = fullPath + WritingSuffix;
        byte[] bytes = s_Encoding.GetBytes(tags.ToString(Formatting.Indented));
        using (FileStream stream = new FileStream(temporary, FileMode.Create, FileAccess.Write, FileShare.None))
        {
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush(true);
        }
        File.Move(temporary, fullPath, true);
        Remember(fullPath, bytes, tags);
    }

    private static void Remember(string fullPath, byte[] bytes, JObject tags)
    {
        s_CachedPath = fullPath;
        s_CachedBytes = bytes;
        s_CachedTags = tags;
    }

    private static void Forget()
    {
        s_CachedPath = null;
        s_CachedBytes = null;
        s_CachedTags = null;
    }
}
