namespace Ixvinix.Application.Catalog;

/// <summary>
/// One stock-affecting event, unpacked into reader-friendly terms — a single movement
/// line in the heading-per-transaction newest-first ledger view.
/// </summary>
public sealed record StockAdjustmentEntry
{
    /// <summary>Stable Uuid (screen→handler currency).</summary>
    public required string Uuid { get; init; }

    /// <summary>
    /// Product Uuid for navigation (never a Name). Null when the movement's
    /// product has since been deleted — the row still reads as history.
    /// </summary>
    public string? ProductUuid { get; init; }

    /// <summary>
    /// Required even when ProductUuid is null, so a deleted product's row still shows a name.
    /// </summary>
    public required string ProductName { get; init; }
    public string? UnitSymbol { get; init; }
    /// <summary>
    /// Both quantities are stock levels, not changes. For example, 5 → 8 gives a Delta of 3, and a
    /// sale taking 8 to 5 gives −3.
    /// </summary>
    public decimal PreviousQuantity { get; init; }
    public decimal NextQuantity { get; init; }

    /// <summary>The event's vocabulary key — one of the <see cref="AdjustmentTypes"/> constants.</summary>
    public required string AdjustmentType { get; init; }

    /// <summary>
    /// The owning transaction's human name (the value stamp) — what heads this
    /// event's group. Null for an event with no transaction (a manual correction).
    /// </summary>
    public string? TransactionName { get; init; }

    /// <summary>
    /// The ledger view sorts by this value to put the newest entry first.
    /// </summary>
    public required DateTimeOffset At { get; init; }

    /// <summary>
    /// The owning transaction is a pending draft — the row renders a PENDING chip.
    /// </summary>
    public bool IsPending { get; init; }

    /// <summary>The change in stock this event made — next minus previous.</summary>
    public decimal Delta => NextQuantity - PreviousQuantity;
}

/// <summary>One reversal-paired page of the shop ledger, newest-first.</summary>
/// <param name="Entries">The page's entries — adjacent reversal pairs included, net-zero rows dropped.</param>
/// <param name="TotalCount">Paired rows in the whole ledger (net-zero already dropped).</param>
public sealed record StockAdjustmentPage(IReadOnlyList<StockAdjustmentEntry> Entries, int TotalCount);

/// <summary>The outcome of a stocktake recount.</summary>
/// <param name="Previous">Stock quantity before the recount (base unit).</param>
/// <param name="Next">Stock quantity after the recount (base unit).</param>
public sealed record StockRecountResult(bool Succeeded, string? Error = null, decimal Previous = 0m, decimal Next = 0m)
{
    /// <summary>
    /// Previous and Next stay 0 on failure, so Delta and Movement read as zero rather than a real
    /// change.
    /// </summary>
    public static StockRecountResult Failed(string error) => new(false, error);

    /// <summary>
    /// Always pairs with a null Error, so Error is non-null only when built through Failed.
    /// </summary>
    public static StockRecountResult Ok(decimal previous, decimal next) => new(true, null, previous, next);

    /// <summary>The change in stock the recount made — next minus previous.</summary>
    public decimal Delta => Next - Previous;

    /// <summary>"previous → next" in shelf terms, ready for a chip (e.g. "5 → 8", "3 → 0").</summary>
    public string Movement => Previous.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)
        + " → "
        + Next.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
}
