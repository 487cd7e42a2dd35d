using Ixvinix.Application.Catalog;

namespace Ixvinix.Application.StockCounts;

/// <summary>The stock-counting sessions a shop keeps, draft and history alike.</summary>
public interface IStockCounts
{
    /// <summary>
    /// Every count for the shop, drafts and finished ones alike.
    /// </summary>
    Task<IReadOnlyList<CountEntry>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// One count's lines, for resuming a draft or viewing a finished count.
    /// </summary>
    Task<IReadOnlyList<CountLine>> LinesAsync(string shopUuid, string countUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Writes the header, its items table, and each product's proposed barcode in one
    /// atomic step, so a failed write leaves no barcode half-saved against an unflushed count.
    /// An empty barcode is a valid choice and wins over whatever the product already had.
    /// </summary>
    Task<CountResult> SaveAsync(CountDraft draft, CancellationToken cancellationToken = default);

    /// <summary>
    /// Every barcode edit and a per-product stock update for each counted row, in one atomic
    /// write — so a failed write leaves the draft intact and a partial update never survives.
    /// Rows marked not counted are skipped.
    /// </summary>
    Task<CountResult> ApplyAsync(string shopUuid, string countUuid, CancellationToken cancellationToken = default);
    /// <summary>
    /// Gives up on a count, storing it as cancelled.
    /// </summary>
    Task<CountResult> CancelAsync(string shopUuid, string countUuid, CancellationToken cancellationToken = default);
    /// <summary>
    /// Removes a count and its lines.
    /// </summary>
    Task<CountResult> DeleteAsync(string shopUuid, string countUuid, CancellationToken cancellationToken = default);
}
