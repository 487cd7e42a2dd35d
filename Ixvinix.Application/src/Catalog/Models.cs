namespace Ixvinix.Application.Catalog;

/// <summary>Whether an import row will be taken in or left out.</summary>
public enum ImportRowStatus
{
    /// <summary>
    /// Ready rows are imported and Skipped rows are left out.
    /// </summary>
    Ready,
    Skipped,
}

/// <summary>How a search term matched a product.</summary>
public enum ProductMatchKind
{
    /// <summary>
    /// None means the term found nothing, and the caller should show an empty result.
    /// </summary>
    None,
    ExactBarcode,
    NamePrefix,
    FullText,
}

/// <summary>Whether an adjustment added or removed stock, for the log's filter.</summary>
public enum StockDirection
{
    /// <summary>
    /// All applies no direction filter to the log.
    /// </summary>
    All,
    Added,
    Removed,
}

/// <summary>The stock axis of an inventory view.</summary>
public enum StockStatus
{
    /// <summary>
    /// All shows every product, whatever its stock.
    /// </summary>
    All,
    InStock,
    LowStock,
    OutOfStock,
}
