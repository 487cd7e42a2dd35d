using Ixvinix.Application.Reports;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

public sealed partial class SqliteReports
{
    /// <summary>
    /// The earliest day reports reach back to when no range is chosen — far enough that
    /// nothing in the database is excluded, not a claim about when the shop opened.
    /// </summary>
    private static readonly DateTimeOffset Beginning = new(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);

    /// <summary>
    /// A stand-in definition for a freshly built table; <see cref="RunAsync"/> replaces it
    /// with the report's own.
    /// </summary>
    private static readonly ReportDefinition Placeholder = ReportCatalog.All[0];

    /// <summary>One line of the income statement: its label and its amount to the cent.</summary>
    internal static IReadOnlyDictionary<string, object?> Line(string line, decimal amount) => new Dictionary<string, object?>
    {
        ["line"] = line,
        ["amount"] = Math.Round(amount, 2),
    };

    /// <summary>How far a stock adjustment moved the quantity: after minus before.</summary>
    internal static decimal Delta(Dictionary<string, object?> row) =>
        Convert.ToDecimal(row["after"] ?? 0m, System.Globalization.CultureInfo.InvariantCulture)
        - Convert.ToDecimal(row["before"] ?? 0m, System.Globalization.CultureInfo.InvariantCulture);
}
