/*
 * Immutable records combining a past sale's summary entry with its line items and payments.
 */
namespace Ixvinix.Application.Sales;

public sealed record SaleHistoryItem(
    string Uuid,
    string ProductUuid,
    string ProductName,
    decimal Quantity,
    decimal Price,
    string PricingType)
{
    /// <summary>
    /// Computed on each read, with no discount or tax; for example 2.5 × 4.00 gives 10.00.
    /// </summary>
    public decimal LineTotal => Quantity * Price;
}

public sealed record SaleHistoryPayment(string Uuid, string MethodName, decimal Amount, DateTimeOffset PaidAt);

public sealed record SaleHistoryDetail
{
    public required SaleHistoryEntry Sale { get; init; }
    /// <summary>
    /// Defaults to empty when not set.
    /// </summary>
    public IReadOnlyList<SaleHistoryItem> Items { get; init; } = Array.Empty<SaleHistoryItem>();
    public IReadOnlyList<SaleHistoryPayment> Payments { get; init; } = Array.Empty<SaleHistoryPayment>();
    public string? TaxLabel { get; init; }
}
