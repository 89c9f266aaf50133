using System;
using System.Globalization;

public static class NumberToString
{
    private static readonly string[] suffixes = { "", "K", "M", "B", "T" };

    /// <summary>
    /// Whole numbers below 1000 as they are; larger ones shortened to one decimal with a suffix,
    /// e.g. 14 gives "14", 1500 gives "1.5K" and 2000000 gives "2M".
    /// </summary>
    public static string Format(double number)
    {
        int suffix = 0;
        while (Math.Abs(number) >= 1000d && suffix < suffixes.Length - 1)
        {
            number /= 1000d;
            suffix++;
        }
        return number.ToString(suffix == 0 ? "0" : "0.#", CultureInfo.InvariantCulture) + suffixes[suffix];
    }
}
