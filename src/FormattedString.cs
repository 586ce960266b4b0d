using System.Globalization;

/// <summary>
/// Amounts as text.
/// </summary>
public static class FormattedString
{
    /// <summary>
    /// With groups, thousands are separated ("12,500"); with decimals two places are kept
    /// ("12,500.50"), else the amount is rounded to a whole number.
    /// </summary>
    public static string FromDouble(double value, bool groups, bool decimals)
    {
        return value.ToString((groups ? "#,0" : "0") + (decimals ? ".00" : ""), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Money as the tables show it: up to two decimals, none when whole; grouped in thousands when group is set (1,250.5).
    /// </summary>
    public static string ToFormattedString(this double value, bool group)
    {
        return value.ToString(group ? "#,0.##" : "0.##", CultureInfo.InvariantCulture);
    }
}
