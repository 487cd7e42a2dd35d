using Ixvinix.Application.Abstractions;

namespace Ixvinix.Application.Sales;

/// <summary>Everything a sale can be changed by after the till has closed on it.</summary>
public interface ISaleChanges
{
    /// <summary>
    /// resalable decides whether the goods return to stock. fee is the amount kept on cancelling.
    /// </summary>
    Task<SaleChangeResult> CancelAsync(
        string shopUuid, string saleUuid, bool resalable, string? reason, decimal fee, CancellationToken cancellationToken = default);

    /// <summary>
    /// Removes a sale, with the outcome reported in the result.
    /// </summary>
    Task<SaleChangeResult> DeleteAsync(string shopUuid, string saleUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Moves a sale to another day. ShopCreatedAsync sets the earliest day the calendar offers.
    /// </summary>
    Task<SaleChangeResult> MoveDateAsync(string shopUuid, string saleUuid, DateOnly day, CancellationToken cancellationToken = default);

    /// <summary>Writes an edited ticket in place of the sale it was loaded from.</summary>
    Task<SaleChangeResult> ReplaceAsync(SaleToWrite sale, CancellationToken cancellationToken = default);

    /// <summary>When the shop row was created, for clamping the move-date calendar.</summary>
    Task<DateTimeOffset?> ShopCreatedAsync(string shopUuid, CancellationToken cancellationToken = default);
}
