/*
 * Shortens a number with K, M or B: "1500" gives "1.5K", "2500000" gives "2.5M", numbers below
 * 1000 stay as they are.
 */
using System.Globalization;

public static class IDGenerator
{
    public static string ParseResources(string value)
    {
        double amount = double.Parse(value);
        string suffix = "";
        foreach (string s in new[] { "K", "M", "B" })
        {
            if (amount >= 1000) { amount /= 1000; suffix = s; }
        }
        return amount.ToString("0.#", CultureInfo.InvariantCulture) + suffix;
    }
}
