using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Reports;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

public sealed partial class SqliteReports
{
    /// <summary>The window a report covers, with the clock its days are drawn on.</summary>
    internal sealed record Range(string Shop, DateTimeOffset From, DateTimeOffset To, TimeSpan Local);

    /// <summary>
    /// The business type a report list is filtered against — the shop's company, or
    /// the only company a single-business install has.
    /// </summary>
    internal static string? BusinessType(SqliteConnection connection, string shopUuid)
    {
        // This uses the shop's company when it exists and is live, otherwise the oldest live
        // company. It gives null when there is none.
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT COALESCE(
                (SELECT c.business_type FROM shops s JOIN companies c ON c.uuid = s.company_uuid
                 WHERE s.uuid = $shop AND c.is_deleted = 0),
                (SELECT business_type FROM companies WHERE is_deleted = 0 ORDER BY created_at LIMIT 1));
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        return command.ExecuteScalar() as string;
    }

    /// <summary>A table with its columns, rows and summary figures, under a stand-in definition.</summary>
    private static ReportTable Table(IReadOnlyList<ReportColumn> columns, IReadOnlyList<Dictionary<string, object?>> rows,
        params ReportFigure[] summary) => new()
    {
        Definition = Placeholder,
        Columns = columns,
        Rows = rows,
        Summary = summary,
    };

    /// <summary>
    /// Runs a report's query inside its window, reading the result through the report's
    /// own columns. Values come back loosely typed (SQLite's own types), so they are
    /// shaped here once — the screen formats a number, it does not parse one.
    /// </summary>
    private static List<Dictionary<string, object?>> Query(
        SqliteConnection connection, Range range, IReadOnlyList<ReportColumn> columns, string sql)
    {
        using var command = Command(connection, sql, range.Shop, range.From, range.To);
        command.Parameters.AddWithValue("$local", Modifier(range.Local));

        using var reader = command.ExecuteReader();
        // A result column the report does not declare is typed by its value: text stays Text, and
        // anything else is treated as a Quantity to three places.
        var kinds = columns.ToDictionary(column => column.Key, column => column.Kind, StringComparer.Ordinal);
        var rows = new List<Dictionary<string, object?>>();

        while (reader.Read())
        {
            var row = new Dictionary<string, object?>(StringComparer.Ordinal);
            for (var index = 0; index < reader.FieldCount; index++)
            {
                var key = reader.GetName(index);
                var raw = reader.IsDBNull(index) ? null : reader.GetValue(index);
                row[key] = Normalise(raw, kinds.GetValueOrDefault(key, raw is string
                    ? ReportValueKind.Text : ReportValueKind.Quantity));
            }
            rows.Add(row);
        }

        return rows;
    }

    /// <summary>A single number out of a query — the counts the figures are built from.</summary>
    private static int Count(SqliteConnection connection, Range range, string sql)
    {
        using var command = Command(connection, sql, range.Shop, range.From, range.To);
        return Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// SQLite's own types, turned into the shape the report's column rendering expects no
    /// matter how SQLite stored the value or which aggregate produced it. Blanks stay blank
    /// and text columns stay text.
    /// </summary>
    private static object? Normalise(object? raw, ReportValueKind kind)
    {
        if (raw is null)
        {
            return null;
        }

        if (kind == ReportValueKind.Text)
        {
            // A text column keeps its value as an invariant string even if SQLite stored a number.
            return Convert.ToString(raw, CultureInfo.InvariantCulture);
        }

        // Numeric text is parsed with the invariant culture, and text that does not parse becomes
        // 0.
        var number = raw switch
        {
            double d => (decimal)d,
            long l => (decimal)l,
            string s => decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsed) ? parsed : 0,
            _ => Convert.ToDecimal(raw, CultureInfo.InvariantCulture)
        };

        // Math.Round rounds half to even by default, so a Count of 2.5 becomes 2 and 3.5 becomes
        // 4.
        return kind switch
        {
            ReportValueKind.Money => (object)Math.Round(number, 2),
            ReportValueKind.Count => (int)Math.Round(number),
            ReportValueKind.Percent => (object)Math.Round(number, 1),
            _ => Math.Round(number, 3)
        };
    }

    /// <summary>
    /// The offset modifier for a timestamp: day boundaries are in the shop's clock, not
    /// UTC — a sale at 22:00 belongs to the day the staff worked.
    /// </summary>
    private static string Modifier(TimeSpan offset)
    {
        // For example, +05:30 gives '+330 minutes' and -04:00 gives '-240 minutes', the form
        // SQLite date functions take as a modifier.
        return string.Create(CultureInfo.InvariantCulture,
            $"{(offset < TimeSpan.Zero ? "-" : "+")}{(int)Math.Abs(offset.TotalMinutes)} minutes");
    }

    /// <summary>
    /// The summing and percentage helpers are deliberately tolerant: a row's value is
    /// loosely typed across aggregates, and one blank cell should not be what makes a
    /// report's total fail.
    /// </summary>
    private static decimal Sum(IEnumerable<IReadOnlyDictionary<string, object?>> rows, string key) =>
        Math.Round(rows.Sum(row => row[key] is decimal value ? value : 0), 2);

    /// <summary>
    /// Only int cells are added, so a count column must be declared as Count for its values to be
    /// summed.
    /// </summary>
    private static int SumCount(IEnumerable<IReadOnlyDictionary<string, object?>> rows, string key) =>
        rows.Sum(row => row[key] is int value ? value : 0);

    /// <summary>
    /// The share is a fraction, so 0.256 becomes 25.6. A missing share gives 0.
    /// </summary>
    private static decimal Percent(decimal? share) => share is { } value ? Math.Round(value * 100, 1) : 0;
}
