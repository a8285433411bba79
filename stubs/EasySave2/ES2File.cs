// Part of the Easy Save 2 stand-in: one save file is a JSON object, tag -> value. A file is
// rewritten whole through a temporary file beside it that is flushed to disk and then renamed over
// it, so a crash mid-write leaves the old file, never half a file.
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

    /// <summary>
    /// The file's tags, or null when there is no such file.
    /// </summary>
    public static JObject Read(string fullPath)
    {
        if (!File.Exists(fullPath))
        {
            return null;
        }

        string text = File.ReadAllText(fullPath, s_Encoding);
        try
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(text)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                JObject tags = JToken.ReadFrom(reader) as JObject;
                if (tags == null)
                {
                    throw new InvalidDataException("ES2: " + fullPath + " does not hold tagged values");
                }
                return tags;
            }
        }
        catch (JsonException e)
        {
            throw new InvalidDataException("ES2: " + fullPath + " is not a readable save file: " + e.Message, e);
        }
    }

    public static void Write(string fullPath, JObject tags)
    {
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
    }
}
