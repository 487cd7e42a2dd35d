namespace Ixvinix.Application.Catalog;

/// <summary>
/// The closed vocabulary of <c>StockAdjustment.AdjustmentType</c> values and their
/// human display names.
/// </summary>
public static class AdjustmentTypes
{
    /// <summary>
    /// These are the stored keys. Renaming a value would break matching against rows already
    /// written with the old key.
    /// </summary>
    public const string CreateProduct = "createProduct";
    public const string UpdateProduct = "updateProduct";
    public const string StockCorrection = "stockCorrection";
    public const string CreateSale = "createSale";
    public const string CreatePurchase = "createPurchase";
    public const string UpdatePurchase = "updatePurchase";
    public const string CreatePurchaseReturn = "createPurchaseReturn";
    public const string CancelPurchaseReturn = "cancelPurchaseReturn";
    public const string UpdatePurchaseReturn = "updatePurchaseReturn";
    public const string StockCount = "stockCount";

    /// <summary>The human display name for a vocabulary key (unknown keys fall back to <see cref="Label"/>).</summary>
    public static string Name(string type) => type switch
    {
        CreateProduct => "Opening stock",
        UpdateProduct => "Product edited",
        StockCorrection => "Correction",
        CreateSale => "Sale",
        "updateSale" => "Sale edited",
        "saleDeletion" => "Sale cancelled or deleted",
        CreatePurchase => "Purchase",
        UpdatePurchase => "Purchase edited",
        "purchaseDeletion" => "Purchase cancelled",
        CreatePurchaseReturn => "Returned to supplier",
        CancelPurchaseReturn => "Supplier return cancelled",
        UpdatePurchaseReturn => "Supplier return edited",
        StockCount => "Stock count",
        "transferIn" => "Transfer in",
        "transferOut" => "Transfer out",
        "damage" => "Damaged",
        "expired" => "Expired",
        "theft" => "Theft",
        _ => Label(type),
    };

    /// <summary>
    /// The terminal-style label for a <c>StockAdjustment.AdjustmentType</c> value. A
    /// camelCase value is split at case boundaries, every token kept
    /// (<c>manualAdjustment</c> → MANUAL_ADJUSTMENT). An already-underscored or
    /// all-caps value is only upper-cased.
    /// </summary>
    public static string Label(string type)
    {
        // Null and empty both produce an empty label instead of throwing.
        if (string.IsNullOrEmpty(type))
        {
            return string.Empty;
        }

        // Underscored or all-caps input is upper-cased without splitting, so MANUAL_ADJUSTMENT
        // stays as it is and does not become M_A_N_U_A_L_….
        if (type.Contains('_', StringComparison.Ordinal)
            || string.Equals(type, type.ToUpperInvariant(), StringComparison.Ordinal))
        {
            return type.ToUpperInvariant();
        }

        // The extra capacity of 4 is only a sizing hint; the builder grows if more underscores are
        // added.
        var result = new System.Text.StringBuilder(type.Length + 4);
        foreach (var ch in type)
        {
            // The length check stops a leading capital from getting an underscore. Runs of
            // capitals in mixed input are split per letter, so "fooBAR" gives FOO_B_A_R.
            if (char.IsUpper(ch) && result.Length > 0)
            {
                result.Append('_');
            }

            result.Append(char.ToUpperInvariant(ch));
        }

        return result.ToString();
    }
}
