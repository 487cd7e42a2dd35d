namespace Ixvinix.Application.Catalog;

/// <summary>
/// One measuring unit a product is sold in, as a product page's spinner and the
/// catalogue's units tab read it.
/// </summary>
/// <remarks>
/// A product refers to its unit by UUID, so this is what that UUID resolves to:
/// the name an operator picks, the symbol the receipt and the tile print, and
/// whether a fraction of one is meaningful. A shop's own unit is tagged with
/// that shop; one the platform ships is not, and stays shared between shops —
/// which is what lets a ream be made for one shop without every shop gaining it.
/// </remarks>
public sealed record ProductUnit
{
    /// <summary>
    /// The key a product stores as its unit, and what the shop-scoped find resolves; keep it stable
    /// across edits so products keep pointing here.
    /// </summary>
    public required string Uuid { get; init; }
    /// <summary>
    /// Unique with the symbol among what a shop can see, the original units included, so one of
    /// them always picks a single unit.
    /// </summary>
    public required string Name { get; init; }

    /// <summary>What a price is quoted per: "pcs", "kg", "L".</summary>
    public required string Symbol { get; init; }

    /// <summary>
    /// What kind of thing this measures — what <see cref="UnitTypes.SplitsByDefault" />
    /// reads, and what decides whether a product can be sold as portions.
    /// One of <see cref="UnitTypes.Quantity" />, <see cref="UnitTypes.Weight" />,
    /// <see cref="UnitTypes.Volume" />, <see cref="UnitTypes.Length" /> or <see cref="UnitTypes.Area" />; free text in
    /// the database.
    /// </summary>
    public required string Type { get; init; }

    /// <summary>
    /// Whether a quantity in this unit may have a decimal part. "Pieces" may
    /// not; 0.75 kg and 1.25 m may.
    /// </summary>
    public bool DecimalAllowed { get; init; }

    /// <summary>
    /// Whether the unit can be chosen. Shop-private rows are hidden with this
    /// rather than deleted, so a product that still points at one does not lose
    /// it and can be switched back.
    /// </summary>
    public bool IsActive { get; init; } = true;
}

/// <summary>How many of a shop's products sell in one unit it can see.</summary>
public sealed record UnitUsage(ProductUnit Unit, int ProductCount);

/// <summary>One of the eleven units an original has always shipped.</summary>
public sealed record DefaultProductUnit(string Name, string Symbol, string Type, bool DecimalAllowed);
