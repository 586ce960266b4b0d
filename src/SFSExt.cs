using Sfs2X.Entities.Data;

// Reads a string from a server message without throwing when the key is missing.
public static class SFSExt
{
    public static string GetString(this SFSObject obj, string key)
    {
        return obj != null && !obj.IsNull(key) ? obj.GetUtfString(key) : null;
    }
}
