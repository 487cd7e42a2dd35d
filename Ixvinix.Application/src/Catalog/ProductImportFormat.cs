using System.Globalization;

namespace Ixvinix.Application.Catalog;

/// <summary>
/// The agreed columns of the import file, and how a grid of cells read from
/// it becomes rows.
/// </summary>
public static class ProductImportFormat
{
    /// <summary>
    /// The most rows one file may hold; a longer file is refused and has to
    /// be split.
    /// </summary>
    public const int MaxRows = 1000;

    private const string NoRows =
        "The file has no product rows. Save the template to see the expected columns.";

    /// <summary>
    /// Matched after normalising, so Buying Price, buying-price and a title
    /// ending in (optional) all name their column.
    /// </summary>
    public static IReadOnlyList<string> RequiredColumns { get; } =
        ["name", "category", "buying_price", "retail_price", "wholesale_price", "stock"];

    /// <summary>The columns a file may leave out.</summary>
    public static IReadOnlyList<string> OptionalColumns { get; } =
        ["barcode", "description", "unit"];

    /// <summary>The empty shape the merchant fills in, so the columns are not a guess.</summary>
    public static string TemplateCsv { get; } =
        "name,category,buying_price,retail_price,wholesale_price,stock,barcode,description,unit\r\n" +
        "Azam Juice 1L,Drinks,2500,3000,2800,24,6291041500213,Optional description,Litre\r\n";

    /// <summary>
    /// The key a header cell is looked up under, whatever its case, its
    /// spaces or dashes, or an (optional) at its end.
    /// </summary>
    public static string NormalizeHeader(string? header)
    {
        var text = (header ?? string.Empty).Trim().ToLowerInvariant();

        if (text.EndsWith("(optional)", StringComparison.Ordinal))
        {
            text = text[..^"(optional)".Length].Trim();
        }

        return text.Replace(' ', '_').Replace('-', '_');
    }

    /// <summary>
    /// Reads the grid into rows, naming the columns it cannot work without.
    /// Blank rows are dropped here rather than reported, because a template is
    /// always saved with a spare line or two at the end.
    /// </summary>
    public static ProductImportPlan Parse(IReadOnlyList<IReadOnlyList<string>> grid)
    {
        ArgumentNullException.ThrowIfNull(grid);

        if (grid.Count == 0)
        {
            return ProductImportPlan.Failed(NoRows);
        }

        // Only the first header cell with a given normalised key counts; a later duplicate column
        // is ignored by TryAdd, and blank header cells are never keys.
        var headers = new Dictionary<string, int>(StringComparer.Ordinal);

        for (var column = 0; column < grid[0].Count; column++)
        {
            var key = NormalizeHeader(grid[0][column]);
            if (key.Length > 0)
            {
                headers.TryAdd(key, column);
            }
        }

        var missing = RequiredColumns.Where(column => !headers.ContainsKey(column)).ToList();
        if (missing.Count > 0)
        {
            return ProductImportPlan.Failed(
                $"The file is missing {(missing.Count == 1 ? "this column" : "these columns")}: " +
                $"{string.Join(", ", missing)}. Save the template to see the expected layout.");
        }

        var rows = new List<ImportRow>();

        for (var index = 1; index < grid.Count; index++)
        {
            var cells = grid[index];
            if (cells.All(string.IsNullOrWhiteSpace))
            {
                continue;
            }

            // Checked before adding, so exactly MaxRows non-blank rows pass and the next one fails
            // the whole file; blank rows never count toward the limit.
            if (rows.Count == MaxRows)
            {
                return ProductImportPlan.Failed(
                    $"Imports are limited to {MaxRows} rows per file. Split the file and try again.");
            }

            // The header is spreadsheet line 1 and grid index 0, so index 1 is line 2, matching
            // what the merchant sees.
            rows.Add(ParseRow(cells, headers, line: index + 1));
        }

        // A file with a header and only blank rows fails the same way as an empty grid.
        return rows.Count == 0
            ? ProductImportPlan.Failed(NoRows)
            : new ProductImportPlan(rows);
    }

    private static ImportRow ParseRow(
        IReadOnlyList<string> cells,
        Dictionary<string, int> headers,
        int line)
    {
        // A row shorter than the header reads its missing cells as empty rather than throwing.
        string Text(string column) =>
            headers.TryGetValue(column, out var index) && index < cells.Count
                ? (cells[index] ?? string.Empty).Trim()
                : string.Empty;

        string? Optional(string column) => Text(column) is { Length: > 0 } text ? text : null;

        var name = Text("name");

        var row = new ImportRow
        {
            Line = line,
            Name = name,
            Category = Optional("category"),
            Barcode = Optional("barcode"),
            Description = Optional("description"),
            Unit = Optional("unit"),
        };

        if (name.Length == 0)
        {
            return Skip(row, "No name.");
        }

        // Runs before any price check, so a shortened barcode is the reason given even when prices
        // are also bad.
        if (row.Barcode is { } barcode && IsShortenedNumber(barcode))
        {
            return Skip(row,
                $"Barcode “{barcode}” was shortened by Excel. Format the barcode column as Text, " +
                "or save the file as .xlsx, and import again.");
        }

        var failure = Number(Text("buying_price"), "buying_price", out var buying);
        if (failure is not null)
        {
            return Skip(row, failure);
        }

        failure = Number(Text("retail_price"), "retail_price", out var retail);
        if (failure is not null)
        {
            return Skip(row, failure);
        }

        // An empty wholesale cell stays null rather than zero; buying, retail and stock read an
        // empty cell as zero through Number.
        decimal? wholesale = null;
        if (Text("wholesale_price").Length > 0)
        {
            failure = Number(Text("wholesale_price"), "wholesale_price", out var value);
            if (failure is not null)
            {
                return Skip(row, failure);
            }

            wholesale = value;
        }

        failure = Number(Text("stock"), "stock", out var stock);
        if (failure is not null)
        {
            return Skip(row, failure);
        }

        // Stock keeps three decimals, rounding half away from zero: 2.0005 becomes 2.001.
        return row with
        {
            BuyingPrice = buying,
            RetailPrice = retail,
            WholesalePrice = wholesale,
            Stock = Math.Round(stock, 3, MidpointRounding.AwayFromZero),
        };
    }

    /// <summary>
    /// Accepts 2,500.00 and 2 500, reads an empty cell as zero, and reports a
    /// cell that is not a number or is negative rather than saving it.
    /// </summary>
    private static string? Number(string raw, string column, out decimal value)
    {
        // Removing commas and spaces reads "2,500.00" and "2 500" as 2500, so a comma is never a
        // decimal separator here.
        var text = raw.Replace(",", string.Empty, StringComparison.Ordinal)
                      .Replace(" ", string.Empty, StringComparison.Ordinal);

        if (text.Length == 0)
        {
            value = 0m;
            return null;
        }

        if (!decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return $"“{raw}” in {column} is not a number.";
        }

        // Zero passes; only values below zero are refused.
        if (value < 0m)
        {
            return column + " cannot be negative.";
        }

        return null;
    }

    private static ImportRow Skip(ImportRow row, string reason) =>
        row with { Status = ImportRowStatus.Skipped, Reason = reason };

    /// <summary>
    /// A barcode column Excel stored as a number reads back in scientific
    /// notation, and a 13-digit barcode stored that way is not the one on the
    /// pack — so it is reported rather than saved.
    /// </summary>
    private static bool IsShortenedNumber(string text)
    {
        // The marker must have digits before it and an exponent after it, so "1.23E+12" matches
        // while "E12", "12E" and "ABC" do not.
        var marker = text.IndexOfAny(['E', 'e']);
        return marker > 0
            && marker < text.Length - 1
            && decimal.TryParse(
                text[..marker], NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture, out _)
            && int.TryParse(
                text[(marker + 1)..], NumberStyles.AllowLeadingSign,
                CultureInfo.InvariantCulture, out _);
    }
}
