/*
 * Builds a purchase number from a shop prefix, the literal PURCHASE and the local time to the
 * second.
 */
using System.Text.RegularExpressions;

namespace Ixvinix.Domain.Sales;

public static partial class PurchaseNumber
{
    private const int PrefixLength = 3;
    private const string Fallback = "PUR";

    public static string For(string shopName, DateTimeOffset at) =>
        $"{Prefix(shopName)}-PURCHASE-{at.ToLocalTime():yyyyMMddHHmmss}";

    private static string Prefix(string shopName)
    {
        // All whitespace is removed before taking up to three characters, so "my shop" gives
        // "MYS"; null or blank names fall back to PUR.
        var condensed = Spaces().Replace(shopName ?? string.Empty, string.Empty);
        return condensed.Length == 0
            ? Fallback
            : condensed[..Math.Min(PrefixLength, condensed.Length)].ToUpperInvariant();
    }

    [GeneratedRegex(@"\s+")]
    private static partial Regex Spaces();
}
