namespace Ixvinix.Application.Catalog;

/// <summary>
/// What the product page's form saves: a product's display fields and, when an
/// option is on, its stock settings.
/// </summary>
/// <remarks>
/// A flat record rather than one that nests <c>ProductDto</c>, because that DTO
/// lives in the API project and the app cannot reference it. The service
/// behind <see cref="IProductCatalogue.SaveProductAsync" /> is the only place
/// that knows the DTO, so the app never has to name it.
/// </remarks>
public sealed record ProductDraft
{
    /// <summary>Blank when the page is creating the product; set when it is editing one, so the new name and price are for the same row the page came from.</summary>
    public string? Uuid { get; init; }

    public required string Name { get; init; }
    /// <summary>
    /// The buying and retail prices are required even on an edit, so a save always sends both
    /// rather than leaving either as it was.
    /// </summary>
    public required decimal BuyingPrice { get; init; }
    public required decimal RetailPrice { get; init; }
    /// <summary>
    /// Optional: a product need not have a wholesale price.
    /// </summary>
    public decimal? WholesalePrice { get; init; }

    /// <summary>The opening stock, applied only when the product is created.</summary>
    public decimal? Stock { get; init; }

    /// <summary>The unit by UUID, which is how a product stores what it is sold in.</summary>
    public string? UnitUuid { get; init; }

    /// <summary>Sent explicitly so a product that no longer has one loses it rather than the old date quietly staying.</summary>
    public DateOnly? ExpiryDate { get; init; }

    /// <summary>
    /// Blank and null are both possible here; what each means on save rests with the service behind
    /// the save.
    /// </summary>
    public string? Barcode { get; init; }
    public string? Description { get; init; }
    public string? CategoryUuid { get; init; }

    /// <summary>The portions as written. Irrelevant when <see cref="SetPortions" /> is off, which is how a unit that cannot be split is saved.</summary>
    public string? Portions { get; init; }

    /// <summary>Whether to save <see cref="Portions" /> at all; off for a unit that cannot be split, so its portions can never be lost.</summary>
    public bool SetPortions { get; init; }

    /// <summary>Whether the product's stock is tracked.</summary>
    public bool TracksStock { get; init; } = true;

    /// <summary>
    /// Saved only when SetStockSettings is on; otherwise both levels are left as they were, even
    /// when null here.
    /// </summary>
    public decimal? ReorderLevel { get; init; }
    public decimal? ReorderQuantity { get; init; }

    /// <summary>Whether to save the stock alert levels at all; off by default so a save that did not come from the page's form does not clear them.</summary>
    public bool SetStockSettings { get; init; }
}

/// <summary>The outcome of saving the product page's form.</summary>
/// <remarks>
/// The detailed validation the API returns — which field failed and
/// where it is on the page — is dropped at this boundary, because that is an
/// API shape and the page treats every refusal alike: it keeps what the
/// operator typed and names the reason.
/// </remarks>
public sealed record ProductSaveResult(bool Succeeded, string? Uuid = null, string? Error = null)
{
    /// <summary>
    /// A save that succeeds always carries the UUID, so a page that was creating a product can
    /// reopen it as an edit of that row.
    /// </summary>
    public static ProductSaveResult Ok(string uuid) => new(true, Uuid: uuid);
    /// <summary>
    /// A refusal carries only a reason; the page keeps what the operator typed and shows this text.
    /// </summary>
    public static ProductSaveResult Failed(string error) => new(false, Error: error);
}
