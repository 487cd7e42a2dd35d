
namespace Ixvinix.Application.Catalog;

/// <summary>
/// The result of changing the local catalogue (enrolling or updating a product).
/// </summary>
/// <param name="Uuid">The id of the enrolled or updated product, when it succeeded.</param>
/// <param name="Error">Why it failed, when it did (shown to the cashier).</param>
public sealed record CatalogueChangeResult(bool Succeeded, string? Uuid = null, string? Error = null)
{
    /// <summary>
    /// Success carries the product id and no error; callers read Uuid only when Succeeded is true.
    /// </summary>
    public static CatalogueChangeResult Ok(string uuid) => new(true, uuid);

    /// <summary>
    /// Failure carries the message and no id, so a failed change never names a product.
    /// </summary>
    public static CatalogueChangeResult Failed(string error) => new(false, null, error);
}

/// <summary>
/// What the cashier's screen shows for a single catalogue product — shaped for the screen rather than
/// the full <see cref="Product"/>, with its category already named.
/// </summary>
public sealed record ProductSummary
{
    /// <summary>The product's id — how the screen opens it.</summary>
    public required string Uuid { get; init; }

    /// <summary>
    /// The search result lists matches in the order of this name.
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// Absent for products without a barcode; such products can only be found by name.
    /// </summary>
    public string? Barcode { get; init; }

    /// <summary>
    /// Multiplied by stock for the dashboard inventory value; for example 2.50 × 12 gives 30.00.
    /// </summary>
    public decimal RetailPrice { get; init; }

    /// <summary>
    /// No value means the product has no wholesale price, which is distinct from a price of zero.
    /// </summary>
    public decimal? WholesalePrice { get; init; }

    /// <summary>
    /// Kept as a decimal because fractional sales can leave part of a unit in stock.
    /// </summary>
    public decimal Stock { get; init; }

    /// <summary>The category's id — how it is edited (picker preselection).</summary>
    public string? CategoryUuid { get; init; }

    /// <summary>The category's name — how it is shown and filtered.</summary>
    public string? CategoryName { get; init; }

    /// <summary>The product's image file name, if it has one; used to fetch its picture.</summary>
    public string? ImagePath { get; init; }

    /// <summary>The catalogue unit's id — how the enroll dialog's unit dropdown identifies it.</summary>
    public string UnitUuid { get; init; }

    /// <summary>
    /// Not required, so a summary built without a unit leaves it null despite the non-nullable
    /// type.
    /// </summary>
    public string UnitSymbol { get; init; }

    public string UnitName { get; init; }

    /// <summary>True when sold by fraction; false when whole units only.</summary>
    public bool DecimalAllowed { get; init; } = true;

    /// <summary>True when its stock is counted and decremented on sale.</summary>
    public bool TracksStock { get; init; } = true;

    /// <summary>
    /// No value means no reorder level is set, so the product cannot count toward low stock.
    /// </summary>
    public decimal? ReorderLevel { get; init; }

    /// <summary>
    /// Meaningful only alongside a reorder level; either may be absent.
    /// </summary>
    public decimal? ReorderQuantity { get; init; }

    /// <summary>The bundle portions as <c>n|label|price</c> lines (see <c>PortionSet</c>), or absent.</summary>
    public string? Portions { get; init; }
}

/// <summary>
/// Catalogue-wide counts for the admin dashboard — one figure each, not a page of rows, so the screen can
/// show the whole catalogue without loading it. Reorder counts that need a per-product predicate stay on
/// the loaded list.
/// </summary>
/// <param name="TotalProducts">Every product in the catalogue.</param>
/// <param name="InStock">Products with stock remaining (untracked products count as in stock).</param>
/// <param name="LowStock">Tracked products at or below their reorder level.</param>
/// <param name="OutOfStock">Tracked products with no stock remaining.</param>
/// <param name="InventoryValue">Sum of retail price × stock over tracked products.</param>
public sealed record ProductStats(
    int TotalProducts,
    int InStock,
    int LowStock,
    int OutOfStock,
    decimal InventoryValue);

/// <summary>
/// What the cashier's screen asks for when it wants the offline catalogue: which ones.
/// </summary>
public sealed record ProductFilter
{
    /// <summary>The "Uncategorized" selection — the sentinel that means "the ones with no category".</summary>
    public const string Uncategorised = "(uncategorised)";

    /// <summary>Narrow to products of this stock status — reorder needs the stock and its level, so it can only narrow the set.</summary>
    public StockStatus StockStatus { get; init; }

    /// <summary>Narrow to products in one category, by its id; <see cref="Uncategorised"/> selects the ones with none, and no value leaves the category unconsidered.</summary>
    public string? CategoryUuid { get; init; }

    /// <summary>Empty: every catalogue product, as the screen loads when nothing is selected yet.</summary>
    public static ProductFilter All { get; } = new();

    /// <summary>True when the admin has selected anything to narrow by.</summary>
    public bool IsNarrowed => StockStatus != StockStatus.All || CategoryUuid is not null;
}

/// <summary>
/// The screen's own search: a scan's exact barcode match narrows to that one product, any other typed
/// text matches a part of a name or a barcode — what the cashier expects, rather than the snippet the
/// central engine seeks.
/// </summary>
/// <param name="Matches">The matching products, in name order.</param>
/// <param name="Kind">Whether it was an exact barcode hit or a loose name match — the screen names them differently.</param>
public sealed record ProductSearchResult(IReadOnlyList<ProductSummary> Matches, ProductMatchKind Kind)
{
    /// <summary>The empty result — nothing typed yet.</summary>
    public static ProductSearchResult None { get; } = new([], ProductMatchKind.None);
}
