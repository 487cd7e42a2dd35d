namespace Ixvinix.Application.Catalog;

/// <summary>
/// Finds products by barcode, by name, and as a grid. Used by the selling screen and
/// by stock recount, which both need the whole catalogue without paying for it.
/// </summary>
public interface IProductSearch
{
    /// <summary>The product carrying this barcode, or null when none does.</summary>
    Task<ProductSummary?> FindByBarcodeAsync(string shopUuid, string barcode, CancellationToken cancellationToken = default);

    /// <summary>
    /// Matches a typed term against barcode, name prefix or full text, returning at most limit
    /// products, which is 50 unless the caller asks otherwise. The result records which kind of
    /// match was found, so an exact barcode hit can be told apart from a name match and handled
    /// directly by the selling screen.
    /// </summary>
    Task<ProductSearchResult> SearchAsync(string shopUuid, string term, int limit = 50, CancellationToken cancellationToken = default);

    /// <summary>One page of the catalogue, alphabetical, for the product grid.</summary>
    Task<IReadOnlyList<ProductSummary>> ListAsync(
        string shopUuid, int offset, int limit, ProductFilter? filter = null, CancellationToken cancellationToken = default);

    /// <summary>How many products the grid would show for this filter.</summary>
    Task<int> CountAsync(string shopUuid, ProductFilter? filter = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// The stock-in cost of a product, or null when it has none. A purchase line can be
    /// free, so this is nullable rather than zero.
    /// </summary>
    Task<decimal?> FindBuyingPriceAsync(string shopUuid, string productUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Asks the server for a product's rich description, for the details popup.
    /// Null when the server has none, is unreachable, or this build has no wire adapter -
    /// the caller falls back to the local record and never shows an error for that.
    /// </summary>
    Task<string?> FindDescriptionAsync(string shopUuid, string productUuid, CancellationToken cancellationToken = default);

    /// <summary>Counts and total value, read in one go for the inventory page's summary cards.</summary>
    Task<ProductStats> GetStatsAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Every primary key in the shop — one query for all of the tables, so an export can
    /// resolve a foreign key per row instead of re-reading the table for each one.
    /// </summary>
    Task<ProductKeys> KeysAsync(string shopUuid, CancellationToken cancellationToken = default);
}
