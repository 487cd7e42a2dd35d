namespace Ixvinix.Application.Catalog;

/// <summary>The logged stock adjustments, filtered and read a page at a time.</summary>
public interface IStockAdjustmentLog
{
    /// <summary>
    /// The count of adjustments matching the filter, plus a page of them.
    /// </summary>
    Task<StockAdjustmentLog> LoadAsync(StockAdjustmentFilter filter, int limit, CancellationToken cancellationToken = default);

    /// <summary>The distinct types adjustments were recorded with, for the type dropdown.</summary>
    Task<IReadOnlyList<string>> TypesAsync(string shopUuid, CancellationToken cancellationToken = default);
}
