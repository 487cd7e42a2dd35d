using Ixvinix.Application.Catalog;

namespace Ixvinix.Application.Purchasing;

/// <summary>
/// One purchase in the history: what it came to, what is paid and still owed, and how big it was.
/// <see cref="ItemCount"/> counts lines and <see cref="ItemQuantity"/> sums their units.
/// </summary>
public sealed record PurchaseEntry
{
    public required string Uuid { get; init; }
    public required string PurchaseName { get; init; }
    public required DateTimeOffset At { get; init; }
    /// <summary>Null for a purchase recorded against no supplier.</summary>
    public string? SupplierUuid { get; init; }
    public required string SupplierName { get; init; }
    public decimal TotalAmount { get; init; }
    public decimal PaidAmount { get; init; }
    public decimal AmountOwed { get; init; }
    public decimal TaxAmount { get; init; }
    /// <summary>How the amount already paid was paid; null for a bill paid later.</summary>
    public string? PaymentMethod { get; init; }
    public int ItemCount { get; init; }
    public decimal ItemQuantity { get; init; }
    public bool IsCancelled { get; init; }
    /// <summary>Not yet sent to the server.</summary>
    public bool IsPending { get; init; }
}

/// <summary>
/// A page of the purchase history, with the count and totals of the whole range (not of the page),
/// so the screen can show its summary and page controls.
/// </summary>
public sealed record PurchasePage(
    IReadOnlyList<PurchaseEntry> Entries,
    int TotalCount,
    decimal TotalAmount = 0m,
    decimal TotalOwed = 0m);

/// <summary>Narrows the purchase history a person is shown; a caller sets only the fields it wants.</summary>
public sealed record PurchaseFilter
{
    public required string ShopUuid { get; init; }
    public DateTimeOffset? From { get; init; }
    public DateTimeOffset? To { get; init; }
    /// <summary>A phrase a purchase must contain somewhere, or null for every purchase.</summary>
    public string? SearchTerm { get; init; }
    /// <summary>Only purchases paid this way, or null for any method.</summary>
    public string? PaymentMethod { get; init; }
    public PurchasePaid Paid { get; init; }
    public HistorySort Sort { get; init; }
}

/// <summary>A recorded purchase and its lines, to seed the edit form.</summary>
public sealed record PurchaseForEdit(
    PurchaseEntry Purchase,
    IReadOnlyList<(ProductSummary Product, decimal Quantity, decimal UnitCost)> Lines);

/// <summary>The corrected purchase the edit form hands back: the same bill, new supplier, lines and payment.</summary>
public sealed record PurchaseUpdate
{
    public required string ShopUuid { get; init; }
    public required string PurchaseUuid { get; init; }
    /// <summary>Null for the walk-in supplier.</summary>
    public string? SupplierUuid { get; init; }
    public required IReadOnlyList<PurchaseLine> Lines { get; init; }
    /// <summary>
    /// Null means no amount was entered, which is distinct from an explicit zero.
    /// </summary>
    public decimal? PaidAmount { get; init; }
    public string? PaymentMethodName { get; init; }
}
