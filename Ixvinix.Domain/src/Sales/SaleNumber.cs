/*
 * Builds sale numbers as a shop prefix of up to three characters, SALE and the local time to the
 * second.
 */
namespace Ixvinix.Domain.Sales;

public static class SaleNumber
{
    private const int PrefixLength = 3;

    public static string For(string shopName, DateTimeOffset at) =>
        $"{Prefix(shopName)}-SALE-{at.ToLocalTime():yyyyMMddHHmmss}";

    private static string Prefix(string shopName)
    {
        if (string.IsNullOrWhiteSpace(shopName))
        {
            return "SHP";
        }

        // Only the ends are trimmed, so inner spaces survive: "a b" gives "A B"; blank names give
        // SHP.
        var trimmed = shopName.Trim();
        var length = Math.Min(PrefixLength, trimmed.Length);
        return trimmed[..length].ToUpperInvariant();
    }
}
