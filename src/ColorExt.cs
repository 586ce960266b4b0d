using UnityEngine;

// Colour helpers.
public static class ColorExt
{
    /// <summary>The same colour with no opacity.</summary>
    public static Color transparent(this Color color)
    {
        return new Color(color.r, color.g, color.b, 0f);
    }
}
