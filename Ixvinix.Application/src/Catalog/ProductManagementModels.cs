namespace Ixvinix.Application.Catalog;

/// <summary>A below-level product ready to be reordered, with its suggested quantity.</summary>
public sealed record ReorderItem
{
    /// <summary>The product.</summary>
    public required ProductSummary Product { get; init; }

    /// <summary>The reorder level the stock has fallen to or below.</summary>
    public required decimal Level { get; init; }

    /// <summary>How many to order when restocking, when set.</summary>
    public decimal? ReorderQuantity { get; init; }

    /// <summary>The supplier most recently received from, when known.</summary>
    public string? LastSupplier { get; init; }

    /// <summary>How many to order: the reorder quantity when set, otherwise what's missing from the level.</summary>
    public decimal Suggested
    {
        get
        {
            // A reorder quantity of zero or less counts as unset, so the shortfall is used
            // instead; a null quantity also falls through here.
            if (ReorderQuantity is > 0)
            {
                return ReorderQuantity.Value;
            }

            // Never negative: stock already above the level suggests zero. With level 10 and stock
            // 3, the suggestion is 7; with stock 12, it is 0.
            return decimal.Max(0m, Level - Product.Stock);
        }
    }
}

/// <summary>A query over the stock adjustment log.</summary>
public sealed record StockAdjustmentFilter
{
    /// <summary>The venue whose log this is. The only required field.</summary>
    public required string ShopUuid { get; init; }

    /// <summary>Only adjustments at or after this moment.</summary>
    public DateTimeOffset? From { get; init; }

    /// <summary>Only adjustments at or before this moment.</summary>
    public DateTimeOffset? To { get; init; }

    /// <summary>Matches the product's name or barcode, or the note.</summary>
    public string? SearchTerm { get; init; }

    /// <summary>The reason, exactly as the ledger holds it; null for all.</summary>
    public string? Type { get; init; }

    /// <summary>Whether to keep stock coming in, going out, or both.</summary>
    public StockDirection Direction { get; init; }

    /// <summary>The one product to keep to, or null for every product.</summary>
    public string? ProductUuid { get; init; }
}

/// <summary>What one reason accounted for across the filtered range.</summary>
public sealed record StockReasonTotal(string Type, int Count, decimal Net);

/// <summary>The stock adjustment log: one page of it, its full size, and what the range came to.</summary>
public sealed record StockAdjustmentLog(
    IReadOnlyList<StockAdjustmentEntry> Entries,
    int TotalCount,
    int ProductsTouched,
    decimal UnitsAdded,
    decimal UnitsRemoved,
    IReadOnlyList<StockReasonTotal> ByReason)
{
    /// <summary>An empty log.</summary>
    public static StockAdjustmentLog Empty { get; } =
        new(Array.Empty<StockAdjustmentEntry>(), 0, 0, 0m, 0m, Array.Empty<StockReasonTotal>());

    /// <summary>One product's stock when the filter names one, otherwise null.</summary>
    public decimal? ProductStock { get; init; }

    /// <summary>One product's unit when the filter names one, otherwise null.</summary>
    public string? ProductUnit { get; init; }
}
