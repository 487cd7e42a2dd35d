/*
 * Turns a parsed spreadsheet grid into a plan for importing customers, suppliers or expenses,
 * without writing anything. Parse reads the first row as headers, normalized through
 * ProductImportFormat.NormalizeHeader, and maps each one to its column index. It then walks the
 * remaining rows into RecordImportRow values, attaching a Reason to any row that can't be
 * imported. RecordImportPlan derives ready and skipped counts and the distinct new categories from
 * those rows. Cell and Blank look cells up by header name, so column order in the file doesn't
 * matter.
 */
using System.Globalization;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Application.RecordImports;

/// <summary>What importing the file would do — before anything is written.</summary>
public sealed record RecordImportPlan(RecordImportKind Kind, IReadOnlyList<RecordImportRow> Rows, string? Error = null)
{
    /// <summary>
    /// The plan has no rows, so ReadyCount and SkippedCount are both 0.
    /// </summary>
    public static RecordImportPlan Failed(RecordImportKind kind, string error) => new(kind, [], error);

    public int ReadyCount { get => Rows.Count(row => row.IsReady); }
    public int SkippedCount { get => Rows.Count(row => !row.IsReady); }
    /// <summary>
    /// Only ready rows that create a category are listed, and names that differ only by case, such
    /// as "Rent" and "rent", collapse to the first spelling seen.
    /// </summary>
    public IReadOnlyList<string> NewCategories { get =>
        [.. Rows.Where(row => row.IsReady && row.CreatesCategory).Select(row => row.Category!).DistinctBy(name => name.ToLowerInvariant())]; }
}

public sealed record RecordImportResult(int Imported, int CategoriesCreated, IReadOnlyList<string> Failures);

/// <summary>
/// The files staff fill in and send back. Headers first, whatever order — the same promise
/// the product importer keeps, so a finance spreadsheet still works after a row is added.
/// </summary>
public static class RecordImportFormat
{
    /// <summary>Big enough for a year of expenses; small enough to parse and import instantly.</summary>
    public const int MaxRows = 500;

    /// <summary>
    /// The default branch covers every kind other than Expenses and returns the contact columns.
    /// </summary>
    public static IReadOnlyList<string> Columns(RecordImportKind kind) => kind switch
    {
        RecordImportKind.Expenses => ["name", "amount", "date", "category", "notes"],
        _ => ["name", "phone", "email", "address"],
    };

    public static string TemplateCsv(RecordImportKind kind) => kind switch
    {
        RecordImportKind.Customers => "name,phone,email,address\r\nJane Doe,+255 712 345 678,jane@example.com,\"Moshi, Kilimanjaro\"\r\n",
        RecordImportKind.Suppliers => "name,phone,email,address\r\nAcme Wholesale,+255 712 345 678,sales@nortatec.example,Dar es Salaam\r\n",
        _ => "name,amount,date,category,notes\r\nOffice rent,250000,2026-07-01,Rent,July rent\r\n",
    };

    public static RecordImportPlan Parse(RecordImportKind kind, IReadOnlyList<IReadOnlyList<string>> grid)
    {
        ArgumentNullException.ThrowIfNull(grid);

        var empty = "The file has no rows. Save the template to see the expected columns.";
        if (grid.Count == 0) return RecordImportPlan.Failed(kind, empty);

        // Blank headers are ignored, and TryAdd keeps the first column when a header repeats.
        var headers = new Dictionary<string, int>(StringComparer.Ordinal);
        for (var index = 0; index < grid[0].Count; index++)
        {
            var header = ProductImportFormat.NormalizeHeader(grid[0][index]);
            if (header.Length > 0) headers.TryAdd(header, index);
        }

        // Only name is required, plus amount for expenses; any other missing column reads as
        // empty.
        if (!headers.ContainsKey("name") || (kind == RecordImportKind.Expenses && !headers.ContainsKey("amount")))
        {
            return RecordImportPlan.Failed(kind,
                $"The file needs the columns {string.Join(", ", Columns(kind))}. Save the template to see the expected layout.");
        }

        var rows = new List<RecordImportRow>();
        // Grid index 1 is the first data row; Line is set to line + 1 so it matches the
        // spreadsheet row number, here 2.
        for (var line = 1; line < grid.Count; line++)
        {
            var cells = grid[line];
            // Wholly blank rows are skipped and don't count toward MaxRows.
            if (cells.All(string.IsNullOrWhiteSpace)) continue;

            // Checked before adding a row, so a 501st non-blank row fails the whole file instead
            // of truncating it.
            if (rows.Count == MaxRows)
                return RecordImportPlan.Failed(kind, $"Imports are limited to {MaxRows} rows per file. Split the file and try again.");

            var row = new RecordImportRow
            {
                Line = line + 1,
                Name = Cell("name", headers, cells),
                Phone = Blank("phone", headers, cells),
                Email = Blank("email", headers, cells),
                Address = Blank("address", headers, cells),
                Category = Blank("category", headers, cells),
                Notes = Blank("notes", headers, cells),
            };

            // A row without a name is still added, with a Reason, so it is counted as skipped.
            if (row.Name.Length == 0)
            {
                rows.Add(row with { Reason = "No name." });
                continue;
            }

            if (kind == RecordImportKind.Expenses)
            {
                // Commas are stripped as thousands separators, so "250,000" parses as 250000; zero
                // and negative amounts are rejected.
                if (!decimal.TryParse(Cell("amount", headers, cells).Replace(",", string.Empty, StringComparison.Ordinal),
                        NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) || amount <= 0)
                {
                    rows.Add(row with { Reason = "The amount should be a number above 0." });
                    continue;
                }

                var text = Cell("date", headers, cells);
                DateOnly? date = null;
                // An empty date leaves Date null. A non-empty date that doesn't parse skips the
                // row but keeps the parsed amount on it.
                if (text.Length > 0)
                {
                    if (ParseDate(text) is { } parsed) date = parsed;
                    else { rows.Add(row with { Amount = amount, Reason = $"“{text}” is not a date. Write it as 2026-07-01." }); continue; }
                }

                // The amount is rounded to two places with midpoints away from zero, so 12.345
                // becomes 12.35.
                row = row with { Amount = decimal.Round(amount, 2, MidpointRounding.AwayFromZero), Date = date };
            }

            rows.Add(row);
        }

        // A file whose data rows are all blank gets the same message as a file with no rows.
        return rows.Count == 0 ? RecordImportPlan.Failed(kind, empty) : new RecordImportPlan(kind, rows);
    }

    private static readonly string[] DateFormats =
    [
        "yyyy-MM-dd", "yyyy/MM/dd", "dd/MM/yyyy", "d/M/yyyy", "dd-MM-yyyy", "d-M-yyyy", "dd.MM.yyyy",
        "yyyy-MM-dd HH:mm:ss", "M/d/yyyy H:mm:ss", "d/M/yyyy H:mm:ss",
    ];

    public static DateOnly? ParseDate(string text)
    {
        // Tries the listed formats with the invariant culture; "01/02/2026" matches dd/MM/yyyy and
        // gives 1 February.
        if (DateTime.TryParseExact(text, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed))
            return DateOnly.FromDateTime(parsed);

        // A serial number copied out of Excel.
        if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var serial) && serial is > 20000 and < 80000)
            return DateOnly.FromDateTime(DateTime.FromOADate(serial));

        // Reached when no format matched and the text is not a serial strictly between 20000 and
        // 80000, for example "2026" alone.
        return null;
    }

    /// <summary>
    /// Returns an empty string when the header is absent, the row is shorter than the column index,
    /// or the cell is null; otherwise the trimmed text.
    /// </summary>
    private static string Cell(string column, Dictionary<string, int> headers, IReadOnlyList<string> cells) =>
        headers.TryGetValue(column, out var index) && index < cells.Count ? (cells[index] ?? string.Empty).Trim() : string.Empty;

    /// <summary>
    /// Turns an empty cell into null, so optional fields are either null or non-empty.
    /// </summary>
    private static string? Blank(string column, Dictionary<string, int> headers, IReadOnlyList<string> cells) =>
        Cell(column, headers, cells) is { Length: > 0 } value ? value : null;
}
