using System.Text;

namespace Ixvinix.Contracts.Sync;

/// <summary>
/// Convert a wire-side device field name (camelCase) to the local column
/// name (snake_case). Used by Consumer adapters when building the row
/// envelope (pull) or applying an inbound push.
///
/// Implementation is intentionally dumb — no SQL keyword awareness, no
/// underscore-first/last special cases. If the local schema generator ships
/// a richer naming convention later, swap this implementation; the wire
/// contract still cares only about the canonical camelCase names.
/// </summary>
public static class SyncColumnNaming
{
    /// <summary>
    /// Example: "stockShopUuid" becomes "stock_shop_uuid"; "shop_Uuid" becomes "shop_uuid" with no
    /// doubled underscore.
    /// </summary>
    public static string ToLocalColumn(string deviceKey)
    {
        ArgumentException.ThrowIfNullOrEmpty(deviceKey);

        // Four extra slots cover a few inserted underscores before the builder must grow.
        var sb = new StringBuilder(deviceKey.Length + 4);
        for (var i = 0; i < deviceKey.Length; i++)
        {
            var c = deviceKey[i];
            if (char.IsUpper(c))
            {
                // A leading capital is lowered without a prefix, so "Name" maps to "name".
                if (i > 0 && deviceKey[i - 1] != '_')
                {
                    sb.Append('_');
                }
                sb.Append(char.ToLowerInvariant(c));
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }
}
