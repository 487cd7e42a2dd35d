namespace Ixvinix.Application.Catalog;

/// <summary>The metadata the storefront needs about its single shop.</summary>
public sealed record ShopSummary
{
    /// <summary>The shop's stable Uuid — the checkout header's FK, packed onto every sale.</summary>
    public required string Uuid { get; init; }

    /// <summary>
    /// Required alongside Uuid, so a summary is never built without a display name.
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// Optional; nothing in this record supplies a fallback when it is absent.
    /// </summary>
    public string? Currency { get; init; }

    /// <summary>The owning company's Uuid, for the receipt heading's TIN lookup.</summary>
    public string? CompanyUuid { get; init; }
}
