
namespace Ixvinix.Application.Quotations;

/// <summary>A quote as the quote list reads it: who it is for, what it totals, and where it stands, with no lines attached.</summary>
public sealed record QuoteEntry
{
    public required string Uuid { get; init; }
    public required string Reference { get; init; }
    public required DateTimeOffset At { get; init; }

    /// <summary>Null when the quote was written against a walk-in.</summary>
    public string? CustomerUuid { get; init; }

    /// <summary>Null when the quote was written against a walk-in.</summary>
    public string? CustomerName { get; init; }

    /// <summary>
    /// Read as stored; nothing here recomputes it from lines or Discount.
    /// </summary>
    public required decimal Total { get; init; }
    public decimal Discount { get; init; }

    public required string Status { get; init; }

    /// <summary>
    /// Null means no expiry date was set.
    /// </summary>
    public DateOnly? ValidUntil { get; init; }
    public string? Note { get; init; }
    public int LineCount { get; init; }
    public bool IsPending { get; init; }

    /// <summary>
    /// Derived from Status on every read, so it always follows the stored status rather than a
    /// separate flag.
    /// </summary>
    public bool IsOpen => QuoteStatuses.IsOpen(Status);
}
