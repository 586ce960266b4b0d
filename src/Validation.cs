// Checks on what the user typed.
public static class Validation
{
    public static bool HasLengthBetween(string text, int min, int max)
    {
        return text != null && text.Length >= min && text.Length <= max;
    }
}
