using System.Globalization;

namespace Ixvinix.Application.Catalog;

/// <summary>
/// Reads a spreadsheet into the shop's products. It never throws on a bad
/// cell: it sorts a grid into what would import, creates the categories and
/// units the file needs the first time a row needs them, and saves the rest
/// one product at a time.
/// </summary>
public sealed class ProductImportService
{
    private readonly IProductSearch _search;
    private readonly IProductCategories _categories;
    private readonly IProductUnits _units;
    private readonly IProductWriter _writer;

    /// <summary>A new unit's symbol longer than this is cut, not refused.</summary>
    private const int MaxSymbol = 16;

    public ProductImportService(
        IProductSearch search,
        IProductCategories categories,
        IProductUnits units,
        IProductWriter writer)
    {
        _search = search;
        _categories = categories;
        _units = units;
        _writer = writer;
    }

    /// <summary>
    /// Works out, row by row, what an import would do — and what it would
    /// not, and why. A row whose name or barcode the shop already has, or
    /// that an earlier line of the file already used, is skipped.
    /// <para>
    /// Nothing is written.
    /// </para>
    /// </summary>
    public async Task<ProductImportPlan> PlanAsync(
        string shopUuid,
        ProductImportPlan parsed,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(parsed);

        if (parsed.Error is not null)
        {
            return parsed;
        }

        var keys = await _search.KeysAsync(shopUuid, cancellationToken).ConfigureAwait(false);
        var units = UnitLookup(await _units.UsageAsync(shopUuid, cancellationToken).ConfigureAwait(false));
        var categories = (await _categories.ListAsync(shopUuid, cancellationToken).ConfigureAwait(false))
            .Select(category => category.Name.Trim().ToLowerInvariant())
            .ToHashSet(StringComparer.Ordinal);

        // Both maps record the line of the first ready row to claim a key, so later duplicates
        // name that line.
        var namesInFile = new Dictionary<string, int>(StringComparer.Ordinal);
        var barcodesInFile = new Dictionary<string, int>(StringComparer.Ordinal);

        var planned = new List<ImportRow>(parsed.Rows.Count);
        foreach (var row in parsed.Rows)
        {
            // Rows already skipped while parsing pass through unchanged and neither claim a name
            // nor a barcode.
            planned.Add(row.IsReady
                ? Resolve(row)
                : row);
        }

        return new ProductImportPlan(planned);

        ImportRow Resolve(ImportRow row)
        {
            // Names compare trimmed and in lower case, so "Juice" and " juice" are the same
            // product; barcodes compare exactly.
            var nameKey = row.Name.Trim().ToLowerInvariant();
            if (keys.Names.Contains(nameKey))
            {
                return Skip(row, "Already in this shop (same name).");
            }

            if (row.Barcode is { } barcode && keys.Barcodes.Contains(barcode))
            {
                return Skip(row, $"Already in this shop (barcode {barcode}).");
            }

            if (namesInFile.TryGetValue(nameKey, out var firstNameLine))
            {
                return Skip(row, $"Same name as line {firstNameLine}.");
            }

            if (row.Barcode is { } fileBarcode && barcodesInFile.TryGetValue(fileBarcode, out var firstBarcodeLine))
            {
                return Skip(row, $"Same barcode as line {firstBarcodeLine}.");
            }

            string? unitUuid = null;
            DefaultProductUnit? unitToCreate = null;
            var decimalAllowed = false;
            var unitDescription = "a product with no unit";

            // Without a unit, decimalAllowed stays false, so a fractional stock on a unit-less row
            // is skipped.
            if (row.Unit is { } asked)
            {
                if (units.TryGetValue(asked.Trim().ToLowerInvariant(), out var existing))
                {
                    unitUuid = existing.Uuid;
                    decimalAllowed = existing.DecimalAllowed;
                    unitDescription = existing.Name;
                }
                else
                {
                    unitToCreate = NewUnitFor(asked);
                    decimalAllowed = unitToCreate.DecimalAllowed;
                    unitDescription = unitToCreate.Name;
                }
            }

            if (!decimalAllowed && row.Stock != decimal.Truncate(row.Stock))
            {
                return Skip(row,
                    $"Stock {row.Stock.ToString("0.###", CultureInfo.InvariantCulture)} is not a whole number, " +
                    $"and {unitDescription} is counted in whole units.");
            }

            // Only rows that pass every check claim their name and barcode, so a skipped row never
            // causes a later row to be skipped.
            namesInFile[nameKey] = row.Line;
            if (row.Barcode is { } newBarcode)
            {
                barcodesInFile[newBarcode] = row.Line;
            }

            return row with
            {
                UnitUuid = unitUuid,
                NewUnit = unitToCreate,
                CreatesCategory = row.Category is { } category
                                  && !categories.Contains(category.Trim().ToLowerInvariant()),
            };
        }
    }

    /// <summary>
    /// Saves the rows the plan marked ready, one product at a time, so a
    /// failure on one loses that product and not the import.
    /// <para>
    /// A category or a unit the shop does not have is created the first time
    /// a row names it, and the new uuid is reused for every later row — so an
    /// import of ninety products creates the category once, not ninety times.
    /// A category that could not be created fails every row that names it.
    /// </para>
    /// </summary>
    public async Task<ProductImportResult> ImportAsync(
        string shopUuid,
        ProductImportPlan plan,
        IProgress<int>? progress = null,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(plan);

        // Where two existing categories normalise to the same key, TryAdd keeps the first listed.
        var categoryUuids = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var category in await _categories.ListAsync(shopUuid, cancellationToken).ConfigureAwait(false))
        {
            categoryUuids.TryAdd(category.Name.Trim().ToLowerInvariant(), category.Uuid);
        }

        var categoryErrors = new Dictionary<string, string>(StringComparer.Ordinal);
        var unitUuids = new Dictionary<string, string>(StringComparer.Ordinal);
        var unitsCreated = 0;

        var failures = new List<string>();
        var imported = 0;
        var created = 0;
        var done = 0;

        // Only ready rows are saved and counted for progress, so progress runs up to the number of
        // ready rows, not all rows.
        foreach (var row in plan.Rows.Where(row => row.IsReady))
        {
            cancellationToken.ThrowIfCancellationRequested();

            string? categoryUuid = null;
            if (row.Category is { } category)
            {
                var key = category.Trim().ToLowerInvariant();

                // A key that already failed is not retried; the stored reason fails every later
                // row naming that category.
                if (!categoryUuids.TryGetValue(key, out categoryUuid) && !categoryErrors.ContainsKey(key))
                {
                    var result = await _categories.CreateAsync(shopUuid, category, description: null, cancellationToken)
                                                  .ConfigureAwait(false);

                    if (result.Succeeded)
                    {
                        categoryUuid = result.Uuid;
                        // Assumes a successful result carries a uuid.
                        categoryUuids[key] = categoryUuid!;
                        created++;
                    }
                    else
                    {
                        categoryErrors[key] = result.Error ?? "The category could not be created.";
                    }
                }

                // Reached both on the first failure and on later rows with the same key, so each
                // such row gets its own failure line and its product is not saved.
                if (categoryErrors.TryGetValue(key, out var why))
                {
                    failures.Add($"Line {row.Line}: {why}");
                    progress?.Report(++done);
                    continue;
                }
            }

            var unitUuid = row.UnitUuid;
            if (unitUuid is null && row.NewUnit is { } unit)
            {
                // New units are shared by lower-case symbol, so two spellings that map to the same
                // symbol create one unit.
                var key = unit.Symbol.ToLowerInvariant();

                if (!unitUuids.TryGetValue(key, out unitUuid))
                {
                    var result = await _units.CreateAsync(
                        shopUuid, unit.Name, unit.Symbol, unit.Type, unit.DecimalAllowed, cancellationToken)
                        .ConfigureAwait(false);
                    // The outcome of unit creation is used as given; no failure path is taken
                    // here.
                    unitUuid = result.Uuid;
                    unitUuids[key] = unitUuid;
                    unitsCreated++;
                }
            }

            var outcome = await _writer.SaveAsync(new ProductDraft
            {
                Name = row.Name,
                BuyingPrice = row.BuyingPrice,
                RetailPrice = row.RetailPrice,
                WholesalePrice = row.WholesalePrice,
                Stock = row.Stock,
                Barcode = row.Barcode,
                Description = row.Description,
                CategoryUuid = categoryUuid,
                UnitUuid = unitUuid,
            }, shopUuid, cancellationToken).ConfigureAwait(false);

            if (outcome.Succeeded)
            {
                imported++;
            }
            else
            {
                // A failed save loses only this row; earlier saved products and created categories
                // stay.
                failures.Add($"Line {row.Line}: {outcome.Error}");
            }

            progress?.Report(++done);
        }

        return new ProductImportResult(
            imported, created, failures, unitsCreated);
    }

    /// <summary>
    /// A unit the import needs and the shop does not have: one of the defaults
    /// any shop starts with when the text names one by name or symbol,
    /// otherwise a new quantity unit counted in whole units, named as written
    /// and with its symbol cut to <see cref="MaxSymbol"/> characters.
    /// </summary>
    public static DefaultProductUnit NewUnitFor(string text)
    {
        ArgumentNullException.ThrowIfNull(text);

        var name = text.Trim();
        var key = name.ToLowerInvariant();

        // The trimmed, lower-case text is matched to a default's name or symbol ignoring case, so
        // "Litre" or its symbol returns that default as is.
        var standard = IProductUnits.Defaults.FirstOrDefault(unit =>
            unit.Name.Equals(key, StringComparison.OrdinalIgnoreCase)
            || unit.Symbol.Equals(key, StringComparison.OrdinalIgnoreCase));

        if (standard is not null)
        {
            return standard;
        }

        // For example, a 20-character name gets its first 16 lower-case characters as the symbol
        // while the name keeps its case.
        var symbol = key.Length > MaxSymbol ? key[..MaxSymbol] : key;
        return new DefaultProductUnit(name, symbol, "quantity", false);
    }

    /// <summary>
    /// A lookup the file's unit columns can be matched against: by name in
    /// whatever case the spreadsheet used, and by symbol, because a merchant
    /// will reasonably write pcs.
    /// </summary>
    private static Dictionary<string, ProductUnit> UnitLookup(IReadOnlyList<UnitUsage> usage)
    {
        var lookup = new Dictionary<string, ProductUnit>(StringComparer.Ordinal);
        foreach (var unit in usage.Select(entry => entry.Unit))
        {
            // Names are added before symbols, so where one unit's symbol equals another's name,
            // the name wins; on clashes the first unit listed wins.
            lookup.TryAdd(unit.Name.Trim().ToLowerInvariant(), unit);
            lookup.TryAdd(unit.Symbol.Trim().ToLowerInvariant(), unit);
        }

        return lookup;
    }

    private static ImportRow Skip(ImportRow row, string reason) =>
        row with { Status = ImportRowStatus.Skipped, Reason = reason };
}
