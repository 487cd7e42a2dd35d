namespace Ixvinix.Application.Sales;

using Ixvinix.Domain.Receipts;

/// <summary>Shop block and free-text footer for a receipt.</summary>
public sealed record ReceiptBranding(ReceiptShop Shop, string Footer);

/// <summary>Outcome of a sales-history state change.</summary>
public sealed record SaleChangeResult(bool Succeeded, string? Error = null)
{
    /// <summary>
    /// Succeeded with no error; Error stays null on every success.
    /// </summary>
    public static SaleChangeResult Ok() => new(true);

    /// <summary>
    /// Failure always carries a message, so callers can show Error whenever Succeeded is false.
    /// </summary>
    public static SaleChangeResult Failed(string error) => new(false, error);
}
