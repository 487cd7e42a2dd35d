namespace Ixvinix.Application.Catalog;

/// <summary>Every stock adjustment, and the recount that records one when counted stock differs.</summary>
public interface IStockAdjustments
{
    /// <summary>
    /// One page of adjustments, starting at offset and holding at most limit rows. A productUuid
    /// narrows the page to that product alone.
    /// </summary>
    Task<StockAdjustmentPage> PageAsync(string shopUuid, int offset, int limit, string? productUuid = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Applies a recount for one product: writes a library_stock_adjustment row for the
    /// difference between what the shop counted and what its local stock records show,
    /// then updates the products row to match the count. A matching count leaves the stock
    /// as it is, since recounting a shelf and finding it correct is the most common recount.
    /// </summary>
    Task<StockRecountResult> RecountAsync(string shopUuid, string productUuid, decimal counted, CancellationToken cancellationToken = default);
}
