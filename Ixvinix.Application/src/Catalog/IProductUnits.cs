namespace Ixvinix.Application.Catalog;

/// <summary>
/// A shop's measuring units, which the product page's quantity spinner and
/// the catalogue's units tab both read.
/// </summary>
/// <remarks>
/// The platform ships these and the shop may change them: a unit is read through
/// to the original and copied down on the first edit, tagged with the shop
/// that made it, so an update and a sync can both say what a row is.
/// </remarks>
public interface IProductUnits
{
    /// <summary>Every unit available to <paramref name="shopUuid" /> — its own, and the originals it has not edited.</summary>
    Task<IReadOnlyList<ProductUnit>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// The unit behind <paramref name="unitUuid" />, through the same override as
    /// the list: this shop's copy when it has one, otherwise the original.
    /// <c>null</c> when no such unit is available here.
    /// </summary>
    /// <remarks>
    /// A product stores its unit as a UUID string, so reading a product means
    /// resolving that string back to a unit — this does it without listing the
    /// whole catalogue just to find one row.
    /// </remarks>
    Task<ProductUnit?> FindAsync(string shopUuid, string unitUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Add a unit of the shop's own. The name and symbol must be unique among
    /// what the shop can see — the original's included — so a unit is always
    /// picked by one of them.
    /// </summary>
    /// <exception cref="InvalidOperationException">The name or the symbol is already taken.</exception>
    Task<ProductUnit> CreateAsync(string shopUuid, string name, string symbol, string type, bool decimalAllowed, CancellationToken cancellationToken = default);

    /// <summary>
    /// Put the eleven original units into the shop's own table, so its list,
    /// its usages and its updates are about real rows of the shop's. Only the
    /// defaults are copied, and only where the name is not already taken —
    /// nothing of the shop's is overwritten, and running it again copies
    /// nothing.
    /// </summary>
    /// <returns>The number of units copied.</returns>
    Task<int> SeedDefaultsAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>How many of the shop's products sell in each unit it can see — the original's included. Units nothing sells are not returned.</summary>
    Task<IReadOnlyList<UnitUsage>> UsageAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>Change one of the shop's units in place. <see cref="CatalogueChangeResult.Status.NotFound" />, <see cref="CatalogueChangeResult.Status.Unchanged" /> or <see cref="CatalogueChangeResult.Status.Updated" />.</summary>
    /// <exception cref="InvalidOperationException">The name or the symbol is already taken.</exception>
    Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, string name, string symbol, string type, bool decimalAllowed, bool active, CancellationToken cancellationToken = default);

    /// <summary>
    /// Soft-delete one of the shop's units.
    /// </summary>
    /// <remarks>
    /// A product may still point at a soft-deleted unit, and <see cref="FindAsync"/>
    /// would say <c>null</c> for one that is gone for good rather than hidden,
    /// which would leave the product offering a spinner nothing can satisfy: a
    /// unit nothing sells is removed outright instead of hidden.
    /// </remarks>
    Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Soft-delete one of the shop's units after moving the products that sell in it to
    /// <paramref name="successorUuid" />, the unit that replaces it; a null successor moves nothing.
    /// </summary>
    Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, string? successorUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// The eleven units an original has always shipped, put into a shop's own
    /// table the first time it is opened — otherwise the dropdowns have
    /// nothing in them at all.
    /// </summary>
    /// <remarks>
    /// Whether a unit is chosen by what it can do rather than what its name
    /// says rides on <see cref="ProductUnit.Type" /> and
    /// <see cref="ProductUnit.DecimalAllowed" />, so a spinner for how much
    /// tea is sold and one for how many trays are carried each find their own
    /// units instead of every unit being offered everywhere.
    /// </remarks>
    public static IReadOnlyList<DefaultProductUnit> Defaults { get; } =
    [
        new("Piece", "pcs", UnitTypes.Quantity, false),
        new("Pair", "pair", UnitTypes.Quantity, false),
        new("Dozen", "doz", UnitTypes.Quantity, false),
        new("Box", "box", UnitTypes.Quantity, false),
        new("Carton", "ctn", UnitTypes.Quantity, false),
        new("Kilogram", "kg", UnitTypes.Weight, true),
        new("Gram", "g", UnitTypes.Weight, true),
        new("Litre", "L", UnitTypes.Volume, true),
        new("Millilitre", "ml", UnitTypes.Volume, true),
        new("Metre", "m", UnitTypes.Length, true),
        new("Centimetre", "cm", UnitTypes.Length, true)
    ];
}

/// <summary>
/// What a unit's type says about how it is taken.
/// </summary>
public static class UnitTypes
{
    /// <summary>Counted in whole numbers — a piece, a box, a carton.</summary>
    public const string Quantity = "quantity";

    /// <summary>Weighed.</summary>
    public const string Weight = "weight";

    /// <summary>Measured by volume.</summary>
    public const string Volume = "volume";

    /// <summary>Measured by its length.</summary>
    public const string Length = "length";

    /// <summary>Measured by its area</summary>
    public const string Area = "area";

    /// <summary>
    /// Whether a unit of this type is measured rather than counted and so can
    /// be split into portions, where splitting it is what the portion figures
    /// are for. "Quantity" is the one type that is not split.
    /// </summary>
    /// <remarks>
    /// A unit's type column is free text in the database, so a unit other than
    /// these is treated as splittable.
    /// </remarks>
    public static bool SplitsByDefault(string type) =>
        !string.Equals(type, Quantity, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The types a unit can be, in the order an operator picks them in.
    /// </summary>
    public static IReadOnlyList<string> All { get; } = [Quantity, Weight, Volume, Length, Area];
}
