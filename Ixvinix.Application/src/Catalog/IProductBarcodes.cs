namespace Ixvinix.Application.Catalog;

/// <summary>Assigns barcodes to products during a stock count.</summary>
public interface IProductBarcodes
{
    /// <summary>
    /// Records each product's barcode, keyed by the product's UUID. Only products whose
    /// code actually changed are marked for sync. Saving the same code twice is not an
    /// error, since the caller cannot know whether anything was pending.
    /// </summary>
    Task<CatalogueChangeResult> AssignAsync(string shopUuid, IReadOnlyDictionary<string, string> codes, CancellationToken cancellationToken = default);
}
