/*
 * Builds sale-return and purchase-return numbers as prefix, kind and local time to the second,
 * with the same prefix rule as purchase numbers but RET as fallback.
 */
using System.Text.RegularExpressions;

namespace Ixvinix.Domain.Sales;

public static partial class ReturnNumber
{
    private const int PrefixLength = 3;
    private const string Fallback = "RET";

    public static string ForSale(string shopName, DateTimeOffset at) =>
        Build(shopName, "SALE-RETURN", at);

    public static string ForPurchase(string shopName, DateTimeOffset at) =>
        Build(shopName, "PURCHASE-RETURN", at);

    private static string Build(string shopName, string kind, DateTimeOffset at)
    {
        var condensed = Spaces().Replace(shopName ?? string.Empty, string.Empty);
        var prefix = condensed.Length == 0
            ? Fallback
            : condensed[..Math.Min(PrefixLength, condensed.Length)].ToUpperInvariant();
        // Two returns of one kind for shops with the same prefix in the same second get equal
        // numbers, since nothing else varies.
        return $"{prefix}-{kind}-{at.ToLocalTime():yyyyMMddHHmmss}";
    }

    [GeneratedRegex(@"\s+")]
    private static partial Regex Spaces();
}
