/*
 * Holds the criteria for one query over a shop's sale history, and the page of results such a
 * query returns.
 */
using Ixvinix.Domain.Sales;

namespace Ixvinix.Application.Sales;

public sealed record SaleHistoryPage(
    IReadOnlyList<SaleHistoryEntry> Entries,
    int TotalCount,
    decimal TotalAmount)
{
    /// <summary>
    /// Shared empty page with no entries, a zero count and a zero amount.
    /// </summary>
    public static SaleHistoryPage Empty { get; } = new(Array.Empty<SaleHistoryEntry>(), 0, 0m);
}

public sealed record SaleHistoryFilter
{
    public required string ShopUuid { get; init; }
    public SalePeriod Period { get; init; } = SalePeriod.ThisMonth;
    public DateTimeOffset? From { get; init; }
    public DateTimeOffset? To { get; init; }
    public string? SearchTerm { get; init; }
    public string? PaymentMethod { get; init; }
    public SaleStatusFilter SaleStatus { get; init; } = SaleStatusFilter.Completed;
    public string? CustomerUuid { get; init; }
    public SaleSortBy SortBy { get; init; } = SaleSortBy.DateDesc;
    /// <summary>
    /// Offset and Limit page the results, so without either set a query asks for the first 100
    /// entries.
    /// </summary>
    public int Offset { get; init; }
    public int Limit { get; init; } = 100;
}
