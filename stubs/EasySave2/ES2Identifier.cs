// Part of the Easy Save 2 stand-in: reads an ES2 identifier, "path" or "path?tag=name". A relative
// path is under Application.persistentDataPath, an absolute one is used as given; a path ending
// with '/' names a folder.
using System;
using System.IO;

internal sealed class ES2Identifier
{
    public readonly string Identifier;
    public readonly string FullPath;
    /// <summary>
    /// The tag, or null when the identifier names a whole file or folder ("path" or "path?tag=").
    /// </summary>
    public readonly string Tag;

    private ES2Identifier(string identifier, string fullPath, string tag)
    {
        Identifier = identifier;
        FullPath = fullPath;
        Tag = tag;
    }

    public static ES2Identifier Parse(string identifier)
    {
        if (identifier == null)
        {
            throw new ArgumentNullException("identifier");
        }

        string path = identifier;
        string tag = null;
        int query = identifier.IndexOf('?');
        if (query >= 0)
        {
            path = identifier.Substring(0, query);
            string[] parameters = identifier.Substring(query + 1).Split('&');
            for (int i = 0; i < parameters.Length; i++)
            {
                int equals = parameters[i].IndexOf('=');
                string key = equals >= 0 ? parameters[i].Substring(0, equals) : parameters[i];
                if (key != "tag")
                {
                    throw new ArgumentException("ES2: unsupported parameter '" + key + "' in '" + identifier + "'", "identifier");
                }
                tag = equals >= 0 ? parameters[i].Substring(equals + 1) : string.Empty;
            }
            if (tag != null && tag.Length == 0)
            {
                tag = null;
            }
        }

        if (path.Length == 0)
        {
            throw new ArgumentException("ES2: no path in '" + identifier + "'", "identifier");
        }

        string fullPath = Path.IsPathRooted(path) ? path : Path.Combine(UnityEngine.Application.persistentDataPath, path);
        return new ES2Identifier(identifier, fullPath, tag);
    }

    public ES2Identifier RequireTag()
    {
        if (Tag == null)
        {
            throw new ArgumentException("ES2: '" + Identifier + "' names no tag (use path?tag=name)", "identifier");
        }
        return this;
    }
}
