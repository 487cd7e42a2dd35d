namespace Ixvinix.Application.Reports;

/// <summary>One figure at the top of a report: its total, a count, what opened and what closed.</summary>
public sealed record ReportFigure(string Key, string Label, object? Value, ReportValueKind Kind = ReportValueKind.Money);

/// <summary>One column of a report's detail table.</summary>
public sealed record ReportColumn(string Key, string Label, ReportValueKind Kind = ReportValueKind.Text);

/// <summary>What a till's reports answer, before anything is drawn: one report's figures and its detail, in
/// dynamic terms, so the view names no column.</summary>
public sealed record ReportTable
{
    /// <summary>The report that was run.</summary>
    public required ReportDefinition Definition { get; init; }

    /// <summary>The figures above the table.</summary>
    public IReadOnlyList<ReportFigure> Summary { get; init; } = Array.Empty<ReportFigure>();

    /// <summary>The table's columns, in order.</summary>
    public IReadOnlyList<ReportColumn> Columns { get; init; } = Array.Empty<ReportColumn>();

    /// <summary>The table's rows: each column's key reads that column's cell, and nothing else names a column.</summary>
    public IReadOnlyList<IReadOnlyDictionary<string, object?>> Rows { get; init; } =
        Array.Empty<IReadOnlyDictionary<string, object?>>();

    /// <summary>One figure's value, for a case wanting to speak of it in words rather than in the table.</summary>
    public object? Figure(string key) => Summary.FirstOrDefault(figure => figure.Key == key)?.Value;
}
