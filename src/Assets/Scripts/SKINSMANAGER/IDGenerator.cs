using System.Globalization;

public static class IDGenerator
{
    private static readonly string[] suffixes = { "", "K", "M", "B", "T" };

    public static string ParseResources(string value)
    {
        double amount = double.Parse(value);
        int i = 0;
        while (amount >= 1000 && i < suffixes.Length - 1)
        {
            amount /= 1000;
            i++;
        }
        return amount.ToString("0.#", CultureInfo.InvariantCulture) + suffixes[i];
    }
}
