namespace Ixvinix.Application.Sales;

/// <summary>
/// Read-only summary of one sale. Status fields are plain strings, so any value other than
/// "completed" counts as cancelled in IsCancelled.
/// </summary>
public sealed record SaleHistoryEntry
{
    public required string Uuid { get; init; }
    public required string SaleName { get; init; }
    public required DateTimeOffset CreatedAt { get; init; }
    /// <summary>
    /// Amounts are decimal and default to zero when not set, so a missing value reads as zero
    /// rather than as absent.
    /// </summary>
    public decimal TotalAmount { get; init; }
    public decimal DiscountAmount { get; init; }
    public string? DiscountType { get; init; }
    public decimal TaxAmount { get; init; }
    public decimal AmountPaid { get; init; }
    public decimal AmountDue { get; init; }
    public required string PaymentStatus { get; init; }
    public required string PaymentMethod { get; init; }
    /// <summary>
    /// Compared by exact, case-sensitive match with "completed"; an empty or differently cased
    /// value reads as cancelled.
    /// </summary>
    public required string SaleStatus { get; init; }
    public string? CancelReason { get; init; }
    public decimal CancelFee { get; init; }
    public string? CustomerUuid { get; init; }
    public string? CustomerName { get; init; }
    public string? CustomerPhone { get; init; }

    /// <summary>Number of line items in this sale.</summary>
    public int ItemCount { get; init; }

    /// <summary>Total quantity across all line items in this sale.</summary>
    public decimal ItemQuantity { get; init; }

    /// <summary>True when the sale status is anything other than completed.</summary>
    public bool IsCancelled => SaleStatus != "completed";
}
