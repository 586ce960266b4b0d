using System;
using System.Collections.Generic;

// Rounds a number to the nearest multiple of a step: 52.RoundTo(5) is 50, 53.RoundTo(5) is 55.
public static class IntExt
{
    public static int RoundTo(this int value, int step)
    {
        return (int)Math.Round(value / (double)step, MidpointRounding.AwayFromZero) * step;
    }
}

// A list's items joined with a separator, for log lines.
public static class ListExt
{
    public static string GetDump<T>(this List<T> list, char separator)
    {
        return string.Join(separator, list);
    }
}
