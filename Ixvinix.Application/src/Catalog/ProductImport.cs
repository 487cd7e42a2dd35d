
namespace Ixvinix.Application.Catalog;

// A spreadsheet that can't be read at all, distinct from rows that can't be used.
public sealed class SpreadsheetException(string message) : Exception(message);

// The names and barcodes already known, so the plan can say "already there" before
// committing rather than after.
public sealed record ProductKeys(IReadOnlySet<string> Names, IReadOnlySet<string> Barcodes);

// One data row after resolution: either a product ready to create, or the reason it isn't.
public sealed record ImportRow
{
    public required int Line { get; init; }
    public required string Name { get; init; }
    /// <summary>
    /// Category and Unit are non-nullable but not required, so a row built without them holds null.
    /// </summary>
    public string Category { get; init; }
    public decimal BuyingPrice { get; init; }
    public decimal RetailPrice { get; init; }
    public decimal? WholesalePrice { get; init; }
    public decimal Stock { get; init; }
    public string? Barcode { get; init; }
    public string? Description { get; init; }
    public string Unit { get; init; }
    public ImportRowStatus Status { get; init; }
    public string? Reason { get; init; }
    public string? Note { get; init; }

    // What this row turns into. Everything above is what was read off the spreadsheet; after
    // these, it's what will actually be done with it.

    // The UUID of the unit of sale, when it resolved to an existing one.
    public string? UnitUuid { get; init; }

    // Whether applying this row brings its category into existence.
    public bool CreatesCategory { get; init; }

    // A unit that isn't in the catalogue yet and is planned to be created.
    public DefaultProductUnit? NewUnit { get; init; }
    /// <summary>
    /// Only Ready rows count toward NewCategories and NewUnits; a skipped row never creates
    /// anything.
    /// </summary>
    public bool IsReady => Status == ImportRowStatus.Ready;
}

// The whole file parsed and resolved.
public sealed record ProductImportPlan(IReadOnlyList<ImportRow> Rows, string? Error = null)
{
    /// <summary>
    /// A failed plan has no rows, so both counts are zero.
    /// </summary>
    public static ProductImportPlan Failed(string error) => new([], error);

    public int ReadyCount => Rows.Count(row => row.IsReady);
    public int SkippedCount => Rows.Count(row => !row.IsReady);

    // The distinct new categories of ready rows, spelled as the first mention, in file order.
    public IReadOnlyList<string> NewCategories
    {
        get
        {
            var names = new List<string>();
            // Names are compared case-insensitively but the first spelling is kept. "Drinks" then
            // "drinks" yields only "Drinks".
            names.AddRange(Rows
                .Where(row => row.IsReady && row.CreatesCategory)
                .Select(row => row.Category)
                .DistinctBy(name => name.ToLowerInvariant()));
            return names.AsReadOnly();
        }
    }

    // The distinct new units of ready rows, first mention first.
    public IReadOnlyList<DefaultProductUnit> NewUnits
    {
        get
        {
            var units = new List<DefaultProductUnit>();
            units.AddRange(Rows
                .Where(row => row.IsReady && row.NewUnit is not null)
                .Select(row => row.NewUnit!)
                .DistinctBy(unit => unit.Symbol.ToLowerInvariant()));
            return units.AsReadOnly();
        }
    }
}
