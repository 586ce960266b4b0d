using System.Globalization;

/// <summary>
/// Money as the tables show it.
/// </summary>
public static partial class FormattedString
{
    /// <summary>
    /// Up to two decimals, none when whole; grouped in thousands when group is set (1,250.5).
    /// </summary>
    public static string ToFormattedString(this double value, bool group)
    {
        return value.ToString(group ? "#,0.##" : "0.##", CultureInfo.InvariantCulture);
    }
}
