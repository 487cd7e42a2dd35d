namespace Ixvinix.Application.RecordImports;

/// <summary>What one row of the workbook says, each cell optional where a spreadsheet may leave it blank.</summary>
public sealed record RecordImportRow
{
    /// <summary>The worksheet's own line number.</summary>
    public required int Line { get; init; }

    /// <summary>The name the row is recorded under.</summary>
    public required string Name { get; init; }

    /// <summary>The phone number, if given.</summary>
    public string? Phone { get; init; }

    /// <summary>The e-mail address, if given.</summary>
    public string? Email { get; init; }

    /// <summary>The postal address, if given.</summary>
    public string? Address { get; init; }

    /// <summary>The amount on the row.</summary>
    public decimal Amount { get; init; }

    /// <summary>The date on the row, if given.</summary>
    public DateOnly? Date { get; init; }

    /// <summary>The category on the row, if given.</summary>
    public string? Category { get; init; }

    /// <summary>Any note on the row.</summary>
    public string? Notes { get; init; }

    /// <summary>Why the row cannot be recorded, or <c>null</c> when it can.</summary>
    public string? Reason { get; init; }

    /// <summary>Recording the row would be creating a category as well.</summary>
    public bool CreatesCategory { get; init; }

    /// <summary>Whether the row is ready to record.</summary>
    public bool IsReady => Reason is null;
}
